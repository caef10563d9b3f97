/*
 * On Start, spawns a pooled chain-lightning arrow at the damaged receiver and hands it a damage
 * getter along with hop count, search radius and speed. Each effect instance keeps at most one
 * live arrow: a new one spawns only if none was spawned before or the previous one has become
 * inactive.
 */
using System;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.ObjectPooling;
using Eltato.SkillEffects.Components;
using UnityEngine;

namespace Eltato.SkillEffects
{
    public class ChainLighting : EquipmentEffect
    {
        [SerializeField] private PlayerDamageData damageData;
        [Header("Prefab")]
        [SerializeField] private ChainLightingArrow prefab;
        [SerializeField] private float hopCount = 5;
        [SerializeField] private float searchRadius = 10;
        [SerializeField] private float speed = 12;
        private DamageInfo damageInfo;
        private Func<PlayerDamageData, Damage> getDamageFunc;
        private ChainLightingArrow lightingArrow;
        
        private bool CanSpawn => lightingArrow == null || !lightingArrow.gameObject.activeSelf;

        public void Prepare(DamageInfo info, Func<PlayerDamageData, Damage> getDamage)
        {
            damageInfo = info;
            getDamageFunc = getDamage;
        }

        public override void Start()
        {
            if (CanSpawn)
            {
                Transform receiverCenter = damageInfo.Receiver.Center;
                // Starts from the receiver's center transform when it has one, and otherwise from
                // the hit's contact point.
                Vector3 receiverCenterPosition = receiverCenter ? receiverCenter.position : (Vector3)damageInfo.Damage.ContactPoint;
                lightingArrow = prefab.SpawnPooledObject(receiverCenterPosition);
                // The arrow calls GetHitDamage on every arrival, so each hit gets a fresh value
                // computed from damageData.
                lightingArrow.Init(GetHitDamage, damageInfo.Receiver, hopCount, searchRadius, speed);
            }
        }
        
        private Damage GetHitDamage()
        {
            return getDamageFunc.Invoke(damageData);
        }
    }
}
