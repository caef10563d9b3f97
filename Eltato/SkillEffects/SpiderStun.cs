/*
 * A hit effect that targets only the receiver and does nothing on Start.
 */
using Eltato.BattleSystem;

namespace Eltato.SkillEffects
{
    public class SpiderStun : HitEffect
    {
        public override bool AffectReceiver => true;

        public override bool AffectSender => false;

        public override void Start()
        {
        }
    }
}
