/*
 * A hit effect on the sender that turns a percentage of the dealt damage into a stolen amount. On
 * Start, it spawns an orb at the contact point that carries the amount to the target using the
 * steal callback.
 */
using System;
using Eltato.BattleSystem;
using Eltato.ObjectPooling;
using Eltato.SkillEffects.Components;
using UnityEngine;

namespace Eltato.SkillEffects
{
    public class Steal : HitEffect
    {
        [SerializeField] private AttributePoints type;
        [SerializeField] private float percentage = 10;
        [SerializeField] private StealOrb prefab;
        private DamageInfo damageInfo;
        private Transform target;
        private Action<AttributePoints, int> stealFunc;

        public override bool AffectReceiver => false;

        public override bool AffectSender => true;
        
        public void Prepare(DamageInfo info, Transform stealTarget, Action<AttributePoints, int> onSteal)
        {
            damageInfo = info;
            target = stealTarget;
            stealFunc = onSteal;
        }

        public override void Start()
        {
            // Rounds up, so any positive damage steals at least 1; for example, damage 7 at 10%
            // gives 0.7, which rounds up to 1. A result of zero or less spawns nothing.
            int valueToSteal = Mathf.CeilToInt(damageInfo.Damage.Value * percentage * 0.01f);

            if (valueToSteal <= 0)
            {
                return;
            }

            StealOrb orb = prefab.SpawnPooledObject(damageInfo.Damage.ContactPoint);
            orb.Init(target, type, valueToSteal, stealFunc);
        }
    }
}
