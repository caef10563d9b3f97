/*
 * Base of every enemy tuning asset: the name shown when the enemy is met and the health it starts
 * with. Each enemy's settings add their own tuning on top.
 */
using UnityEngine;

namespace Eltato.Data
{
    public abstract class EnemyData : ScriptableObject
    {
        public string EnemyName => enemyName;
        public int MaxHealth => maxHealth;

        [SerializeField] private string enemyName;
        [SerializeField, Min(1)] private int maxHealth = 10;
    }
}
