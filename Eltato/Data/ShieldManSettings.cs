/*
 * Holds the ShieldMan enemy's fireball damage, speed and slowdown, fireball chance, check interval
 * and velocity, and death particle velocities and lifetime as a Create-menu asset.
 */
using UnityEngine;
using Eltato.BattleSystem;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/City/ShieldMan", fileName = "ShieldMan")]
    public class ShieldManSettings : EnemyData
    {
        public DamageData FireBallDamage;
        public float Speed = 3.5f;

        [Tooltip("The higher this value, the faster the enemy will reach velocity 0")]
        public float SlowdownAceleration = 4f;

        [Header("Fireball Attack"), Range(0, 100)]
        public float AttackChance = 25;
        public float TimeBetweenAttackChecks = 2;
        public Vector2 FireBallVelocity = new Vector2(4, 0);

        [Header("Death")]
        public Vector2 ShieldParticleVelocity = new Vector2(1, 3);
        /// <summary>
        /// The default wheel velocity mirrors the shield's x, -1 against 1, and keeps the same y of
        /// 3.
        /// </summary>
        public Vector2 WheelParticleVelocity = new Vector2(-1, 3);
        public float DeathElementsLifetime = 3;
    }

}
