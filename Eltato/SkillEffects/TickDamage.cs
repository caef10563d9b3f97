/*
 * Damage over time on the receiver. Prepare builds a fixed damage of tickDamage with the hit's
 * damage type and sender. Update adds up frame time and deals that damage once per tick interval
 * taken from game settings, finishing after tickCount ticks. Start resets the counters and turns
 * on the optional status icon for the damage type, and End turns it off.
 */
using System;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Shared;
using UnityEngine;

namespace Eltato.SkillEffects
{
    public class TickDamage : HitEffect
    {
        [SerializeField] private int tickDamage = 2;
        [SerializeField] private int tickCount = 5;
        
        private int currentTicks;
        private Action<Damage, bool, bool> dodamage;
        private Action<DamageType, bool> activeIcon;
        private Damage damage;
        private bool isFinished;
        private float currentTime;
        
        
        public DamageType EffectType { get; private set; }
        public override bool AffectReceiver => true;

        public override bool AffectSender => false;

        private float TimePerTick => GameSettings.General.TickDamageTimePerTick;
        
        public void Prepare(Action<Damage, bool, bool> doDamage, DamageInfo info, Action<DamageType, bool> setIcon = null)
        {
            dodamage = doDamage;
            Damage receiverDamage = info.Damage;
            activeIcon = setIcon;
            DamageData data = new DamageData();
            // Minimum and maximum are both tickDamage, so every tick deals the same base value.
            data.Value = new Vector2Int(tickDamage, tickDamage);
            data.DamageType = receiverDamage.DamageType;
            EffectType = data.DamageType;
            data.Setup(receiverDamage.SenderTransform);
            damage = new Damage(data);
        }
        
        public override void Start()
        {
            activeIcon?.Invoke(EffectType, true);
            currentTicks = 0;
            currentTime = 0;
            isFinished = false;
        }
        
        public override bool Update()
        {
            currentTime += Time.deltaTime;
            if (currentTime >= TimePerTick)
            {
                // Subtracting instead of zeroing keeps the leftover time; for example, with a 0.5
                // s interval, 0.6 s accumulated leaves 0.1 toward the next tick. Only one tick is
                // dealt per frame even if several intervals have passed.
                currentTime -= TimePerTick;
                currentTicks++;
                dodamage.Invoke(damage, false, false);
                isFinished = currentTicks >= tickCount;   
            }
            return isFinished;
        }

        public override void End()
        {
            activeIcon?.Invoke(EffectType, false);
        }
    }
}
