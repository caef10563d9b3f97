/*
 * Asks the player reference to show enemy life on Start and to hide it on End, passing this effect
 * both times. Update never finishes it.
 */
using Eltato.Data;
using Eltato.Player.References;

namespace Eltato.SkillEffects
{
    public class ShowEnemiesLife : EquipmentEffect
    {
        public override void Start()
        {
            PlayerReference.ShowLife(this, true);
        }

        public override bool Update()
        {
            return false;
        }

        public override void End()
        {
            PlayerReference.ShowLife(this, false);
        }
    }
}
