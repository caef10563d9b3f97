/*
 * Moving hazard that, once activated, travels along its right axis at a set speed and drops a
 * pooled damaging hit box at every spawn interval. It returns to its pool when a check point
 * touches a collider on the stop layers.
 */
using Eltato.BattleSystem;
using Eltato.ObjectPooling;
using UnityEngine;

namespace Eltato.Effects
{
    public class WaveSpawner : FrequencyCall
    {
        [SerializeField] private Rigidbody2D rigidbod;
        [SerializeField] private Transform colliderCheck;
        [SerializeField] private LayerMask stopWhenCollides;

        [Header(" - Prefab")]
        [SerializeField] private HitBox prefab;

        private float moveSpeed = 10f;

        private DamageData prefabDamage;

        public void Active(float speed, float spawnFrequency, DamageData damage)
        {
            this.spawnFrequency = spawnFrequency;
            moveSpeed = speed;
            rigidbod.velocity = transform.right * moveSpeed;
            prefabDamage = damage;
        }

        protected override void FixedUpdate()
        {
            base.FixedUpdate();
            // Checked every step after a possible spawn, so a spawn can still happen on the step
            // the wave stops.
            if (Physics2D.OverlapPoint(colliderCheck.position, stopWhenCollides)) this.ReturnToPool();
        }

        public override void Spawn()
        {
            ObjectPool.SpawnPooledObject(prefab, transform.position).SetDamage(prefabDamage, false);
        }
    }
}
