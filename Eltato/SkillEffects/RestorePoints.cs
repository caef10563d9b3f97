/*
 * Restores an attribute over time in equal ticks. Start divides restoration by totalTicks and
 * applies the first tick immediately. Update applies another tick whenever timePerTick seconds
 * have passed since the last one, and the effect finishes once totalTicks ticks have run. Each
 * tick calls the caller's restore callback and shows a particle effect and a number popup at the
 * effect point. Stack resets the count and ticks at once, restarting the full schedule.
 */
using System;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Effects;
using Eltato.Gameplay;
using Eltato.ObjectPooling;
using Eltato.Shared;
using UnityEngine;

namespace Eltato.SkillEffects
{
    public class RestorePoints : PotionEffect
    {
        [Min(0)][SerializeField] private int totalTicks = 4;
        [SerializeField] private float timePerTick = 1;
        [Min(0)][SerializeField] private int restoration;
        [SerializeField] private AttributePoints attributeType;
        [Header("Prefab")]
        [SerializeField] private ParticleVFX restorationFX;
        private Transform effectPoint;
        private float lastTick;
        private float healingPerTick;
        private int tickCount;
        private Action<AttributePoints, int> onRestore;

        public void Prepare(Action<AttributePoints, int> onRestore, Transform effectPoint)
        {
            this.onRestore = onRestore;
            this.effectPoint = effectPoint;
        }

        public override void Start()
        {
            tickCount = 0;
            // For example, restoration 10 over 4 ticks gives 2.5 per tick. Each tick rounds half
            // to even, giving 2, so 8 is restored in total.
            healingPerTick = (float)restoration / totalTicks;
            Tick();
        }

        public override bool Update()
        {
            // At most one tick runs per call, so a long frame delays ticks rather than catching
            // up.
            if (Time.time - lastTick >= timePerTick)
            {
                Tick();
            }

            // With totalTicks set to 1, the tick from Start already completes the effect on the
            // first Update.
            return tickCount >= totalTicks;
        }

        private void Tick()
        {
            lastTick = Time.time;
            int restoration = Mathf.RoundToInt(healingPerTick);
            onRestore.Invoke(attributeType, restoration);
            tickCount++;
            
            // Any attribute other than life and mana uses the STR popup style.
            EffectType effecctType = attributeType switch
            {
                AttributePoints.Life => EffectType.HP,
                AttributePoints.Mana => EffectType.MP,
                _ => EffectType.STR
            };
            restorationFX.SpawnPooledObject(effectPoint.position, Quaternion.identity, effectPoint);
            GameplayController.GameplayReferences.DefaultEffectPopup(effectPoint.position, restoration.ToString(), effecctType);
        }

        public void Stack()
        {
            tickCount = 0;
            Tick();
        }
    }
}
