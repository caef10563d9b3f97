/*
 * Applies a timed attribute boost as a potion effect. Start records the start time, plays the
 * visuals and adds value to the chosen boost modifier on the player's attributes. Update reports
 * the effect finished once duration seconds have passed, and End subtracts the same value. Renew
 * restarts the timer and replays the visuals without adding value again, so calling it extends the
 * boost instead of stacking it. Prepare must set the effect point before Start or Renew, because
 * VFX reads its position.
 */
using Eltato.Data;
using Eltato.Effects;
using Eltato.Gameplay;
using Eltato.ObjectPooling;
using Eltato.Player.References;
using Eltato.Shared;
using UnityEngine;

namespace Eltato.SkillEffects
{
    public class AttributeBooster : PotionEffect
    {
        /// <summary>
        /// Added to the modifier on Start and subtracted on End, and also shown in the popup text
        /// followed by suffix.
        /// </summary>
        [Min(0)][SerializeField] private int value = 25;
        [Min(0)][SerializeField] private float duration = 7;
        [SerializeField] private BoostModifier modifier;
        [SerializeField] private string suffix = "%";
        [Header("Prefab")]
        [SerializeField] private ParticleVFX boostFX;
        private float startTime;
        private Transform effectPoint;

        public void Prepare(Transform effectPoint)
        {
            this.effectPoint = effectPoint;
        }
        
        public override void Start()
        {
            startTime = Time.time;
            VFX();
            PlayerReference.Attributes.ModifyAttributeBoost(modifier, value);
        }

        public override bool Update()
        {
            // Finishes strictly after duration seconds. For example, if the effect started at 10.0
            // with duration 7, this returns true once Time.time goes past 17.0.
            return Time.time - startTime > duration;
        }

        public override void End()
        {
            PlayerReference.Attributes.ModifyAttributeBoost(modifier, -value);
        }

        public void Renew()
        {
            startTime = Time.time;
            VFX();
        }
        
        private void VFX()
        {
            // Maps the boost modifier to the popup's effect type. A modifier with no mapping
            // throws before any particle or popup is spawned.
            EffectType effectType = modifier switch
            {
                BoostModifier.Heath => EffectType.HP,
                BoostModifier.Mana => EffectType.MP,
                BoostModifier.Physical => EffectType.STR,
                BoostModifier.Stamina => EffectType.SPD,
                BoostModifier.Magic => EffectType.INT,
                _ => throw new System.NotImplementedException(modifier.ToString())
            };

            boostFX.SpawnPooledObject(effectPoint.position, Quaternion.identity, effectPoint);
            GameplayController.GameplayReferences.DefaultEffectPopup(effectPoint.position, value + suffix, effectType);
        }
    }
}
