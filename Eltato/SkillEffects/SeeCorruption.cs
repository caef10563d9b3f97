/*
 * Asks the player reference to show corruption on Start and to hide it on End, passing this effect
 * as the requester both times. Update never finishes it.
 */
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Player.References;

namespace Eltato.SkillEffects
{
    public class SeeCorruption : EquipmentEffect
    {
        public override void Start()
        {
            PlayerReference.ShowCorruption(this, true);
        }

        public override bool Update()
        {
            return false;
        }

        public override void End()
        {
            PlayerReference.ShowCorruption(this, false);
        }
    }
}
