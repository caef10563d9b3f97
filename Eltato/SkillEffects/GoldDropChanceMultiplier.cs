/*
 * Adds multiplier to the player's gold drop chance multiplier on Start and subtracts the same
 * amount on End. Update never reports finished, so the bonus lasts until End is called.
 */
using Eltato.Data;
using Eltato.Player.References;
using UnityEngine;

namespace Eltato.SkillEffects
{
    public class GoldDropChanceMultiplier : EquipmentEffect
    {
        [Min(1)][SerializeField] private float multiplier = 1;
        
        public override void Start()
        {
            PlayerReference.Attributes.ModifyGoldDropChanceMultiplier(multiplier);
        }

        public override bool Update()
        {
            return false;
        }

        public override void End()
        {
            PlayerReference.Attributes.ModifyGoldDropChanceMultiplier(-multiplier);
        }
    }
}
