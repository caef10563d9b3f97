/*
 * Adds multiplier to the player's item drop chance multiplier on Start and subtracts the same
 * amount on End. Update never reports finished, so the bonus lasts until End is called.
 */
using Eltato.Data;
using Eltato.Player.References;
using UnityEngine;

namespace Eltato.SkillEffects
{
    public class ItemDropChanceMultiplier : EquipmentEffect
    {
        [Min(1)][SerializeField] private float multiplier = 1.2f;
        
        public override void Start()
        {
            PlayerReference.Attributes.ModifyItemDropChanceMultiplier(multiplier);
        }

        public override bool Update()
        {
            return false;
        }

        public override void End()
        {
            PlayerReference.Attributes.ModifyItemDropChanceMultiplier(-multiplier);
        }
    }
}
