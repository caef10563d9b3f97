/*
 * Grants bonus knives through the player's inventory on Start and removes the same count on End.
 * Update never finishes the effect.
 */
using Eltato.Data;
using Eltato.Player.References;
using UnityEngine;

namespace Eltato.SkillEffects
{
    public class MoreKnifes : EquipmentEffect
    {
        [Min(0)][SerializeField] private int knifes;

        public override void Start()
        {
            PlayerReference.Inventory.AddBonusKnifes(knifes);
        }

        public override bool Update()
        {
            return false;
        }

        public override void End()
        {
            PlayerReference.Inventory.RemoveBonusKnifes(knifes);
        }
    }
}
