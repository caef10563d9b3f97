/*
 * On Start, spawns a pooled hit box parented to the player's pivot, using the pivot's position and
 * rotation, and gives it damage computed from damageData. End returns that instance to the pool.
 * Prepare must run before Start, and Update never finishes the effect.
 */
using System;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.ObjectPooling;
using UnityEngine;

namespace Eltato.SkillEffects
{
    public class SkyCutter : EquipmentEffect
    {
        [SerializeField] private PlayerDamageData damageData;
        [Header("Prefab")]
        [SerializeField] private HitBox skyCutterPrefab;
        private HitBox skyCutterHitBox;

        private Transform playerPivot;
        private Func<PlayerDamageData, Damage> getDamageFunc;

        public void Prepare(Transform pivot, Func<PlayerDamageData, Damage> getDamage)
        {
            playerPivot = pivot;
            getDamageFunc = getDamage;
        }

        public override void Start()
        {
            skyCutterHitBox = skyCutterPrefab.SpawnPooledObject(playerPivot.position, playerPivot.rotation, playerPivot);
            skyCutterHitBox.SetDamage(getDamageFunc.Invoke(damageData));
        }

        public override void End()
        {
            skyCutterHitBox.ReturnToPool();
        }

        public override bool Update()
        {
            return false;
        }
    }
}
