/*
 * An effect carried by a hit's damage data, applied when the hit lands: to the one who receives
 * the hit, to the one who sent it, or to both.
 */
using System;

namespace Eltato.BattleSystem
{
    [Serializable]
    public abstract class HitEffect : SkillEffect
    {
        public abstract bool AffectReceiver { get; }

        public abstract bool AffectSender { get; }
    }
}
