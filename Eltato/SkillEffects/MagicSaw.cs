/*
 * On each Start, spawns a pooled saw at the prepared spawn point and gives it damage computed from
 * playerDamageData. It then starts the saw's timing with damageDelay and collisionDuration.
 */
using System;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.ObjectPooling;
using Eltato.SkillEffects.Components;
using UnityEngine;

namespace Eltato.SkillEffects
{
    public class MagicSaw : EquipmentEffect
    {
        [SerializeField] private PlayerDamageData playerDamageData;
        [SerializeField] private float damageDelay = 0.5f;
        [SerializeField] private float collisionDuration = 1.6f;
        [Header("Prefab")]
        [SerializeField] private Saw magicSawPrefab;
        private Transform spawPoint;
        private Func<PlayerDamageData, Damage> getDamageFunc;

        public void Prepare(Transform spawnPoint, Func<PlayerDamageData, Damage> getDamage)
        {
            spawPoint = spawnPoint;
            getDamageFunc = getDamage;
        }

        public override void Start()
        {
            Saw saw = magicSawPrefab.SpawnPooledObject(spawPoint.position);
            // Damage is set before Init, so the hit box already carries it when the timing
            // coroutines begin.
            saw.SetDamage(getDamageFunc.Invoke(playerDamageData));
            saw.Init(damageDelay, collisionDuration);
        }
    }
}
