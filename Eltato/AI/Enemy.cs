/*
 * The agent every enemy graph runs on. Setup gives it the health of its settings (or a set amount);
 * hits lower the health and raise OnTakeDamage; at 0 health it takes no more hits. Its graph plays
 * the death (the Init nodes hand it the death timings) and then kills it: a killed enemy's object is
 * deactivated, which marks it as defeated. Hits its own damage lands start their effects on the
 * sender.
 */
using System;
using Eltato.BattleSystem;
using Eltato.Data;
using UnityEngine;

namespace Eltato.AI
{
    public class Enemy : MonoBehaviour, IDamageable, IAttacker
    {
        [SerializeField] private Transform pivot;
        [SerializeField] private Transform center;

        private int currentHealth;
        private int maxHealth;

        public event Action<DamageInfo> OnTakeDamage;

        public EnemyData Data { get; private set; }
        public int CurrentHealth => currentHealth;
        public int MaxHealth => maxHealth;
        public Transform Pivot => pivot ? pivot : transform;
        public Transform Center => center ? center : transform;

        public void Setup(EnemyData data)
        {
            Data = data;
            Setup(data.MaxHealth);
        }

        public void Setup(int health)
        {
            maxHealth = health;
            currentHealth = health;
        }

        public void TakeDamage(Damage damage)
        {
            if (currentHealth <= 0) return;
            currentHealth = Mathf.Max(0, currentHealth - damage.Value);
            OnTakeDamage?.Invoke(new DamageInfo(damage, this));
        }

        /// <summary>
        /// A hit this enemy's damage landed (a thrown disc, for one) starts the hit's effects that act on the sender.
        /// </summary>
        public void OnDamageDealt(DamageInfo damageInfo)
        {
            damageInfo.SenderEffects.ForEach(effect => effect.Start());
        }

        public void KillEnemy()
        {
            currentHealth = 0;
            gameObject.SetActive(false);
        }
    }
}
