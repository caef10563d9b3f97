/*
 * Abstract tuning base that holds a projectile damage payload, attack cooldown bounds, hatchet
 * speed values, a projectile despawn time, and jump wait and velocity bounds. Being abstract, only
 * concrete subclasses can become assets.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data
{
    public abstract class BaseAxeEnemySettings : EnemyData
    {
        public DamageData ProjectileDamage;
        public Vector2 AttackCooldownRange = new Vector2(2,2.8f);
        [Range(1, 10)]
        public float ProjectileDespawnTime = 5f;
        [Range(2, 9)]
        public float HatchetSpeedX = 6f;
        public Vector2 HatchetSpeedYLimit = new Vector2(1, 5);

        [Header("Jump")]
        public Vector2 WaitTimeBeforeJumpRange = new Vector2(1, 1.5f);
        public Vector2 JumpVelocityXRange = new Vector2(3,5);
        public Vector2 JumpVelocityYRange = new Vector2(3,5);
    }
}
