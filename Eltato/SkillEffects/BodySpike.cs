/*
 * Enables a supplied hit box while the effect is active and routes its damage through the caller's
 * getter using this effect's damage data. Prepare must run before Start.
 */
using System;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.SkillEffects.Components;
using UnityEngine;

namespace Eltato.SkillEffects
{
    public class BodySpike : EquipmentEffect
    {
        [SerializeField] private PlayerDamageData damageData;
        private HitBox bodySpike;
        private Transform targetTransform;
        private Func<PlayerDamageData, Damage> damageGetter;
        private bool isFinished;

        public void Prepare(HitBox spike, Transform target, Func<PlayerDamageData, Damage> getDamage)
        {
            bodySpike = spike;
            targetTransform = target;
            damageGetter = getDamage;
        }
        
        public override void Start()
        {
            // The getter is assigned before the object is activated, so the hit box already has
            // this effect's damage source when it becomes active.
            bodySpike.SetDamageGetter(GetDamage);
            bodySpike.gameObject.SetActive(true);
            isFinished = false;
        }

        private Damage GetDamage()
        {
            return damageGetter.Invoke(damageData);
        }

        public override bool Update()
        {
            // Reports finished only after End has run. Start clears the flag, so the same instance
            // can be started again.
            return isFinished;
        }

        public override void End()
        {
            isFinished = true;
            bodySpike.gameObject.SetActive(false);
        }
    }
}
