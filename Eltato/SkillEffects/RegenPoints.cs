/*
 * Adds percentage to the player's regeneration for the chosen attribute on Start and subtracts it
 * on End, so a Start/End pair leaves no net change. Update never finishes the effect.
 */
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Player.References;
using UnityEngine;

namespace Eltato.SkillEffects
{
    public class RegenPoints : EquipmentEffect
    {
        [Min(0)][SerializeField] private float percentage;
        [SerializeField] private AttributePoints attributeType;

        public override void Start()
        {
            PlayerReference.Attributes.ModifyRegen(attributeType, percentage);
        }

        public override bool Update()
        {
            return false;
        }

        public override void End()
        {
            PlayerReference.Attributes.ModifyRegen(attributeType, -percentage);
        }
    }
}
