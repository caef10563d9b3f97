/*
 * Turns shield spikes on through a callback from the caller and points the given hit box's damage
 * at this effect's damage data. End turns the spikes off through the same callback but leaves the
 * hit box's damage getter in place. Prepare must run before Start, and Update never ends the
 * effect on its own.
 */
using System;
using Eltato.BattleSystem;
using Eltato.Data;
using UnityEngine;

namespace Eltato.SkillEffects
{
    public class ImpactSpikes : EquipmentEffect
    {
        [SerializeField] private PlayerDamageData damageData;
        private Action<bool> hasSpikes;
        private HitBox shieldSpike;
        private Func<PlayerDamageData, Damage> damageGetter;
        
        public void Prepare(Action<bool> setHasSpikes, HitBox spike, Func<PlayerDamageData, Damage> getDamage)
        {
            hasSpikes = setHasSpikes;
            shieldSpike = spike;
            damageGetter = getDamage;
        }
        
        public override void Start()
        {
            hasSpikes.Invoke(true);
            shieldSpike.SetDamageGetter(GetDamage);
        }
        
        private Damage GetDamage()
        {
            return damageGetter.Invoke(damageData);
        }

        public override bool Update()
        {
            return false;
        }

        public override void End()
        {
            hasSpikes.Invoke(false);
        }
    }
}
