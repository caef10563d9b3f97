/*
 * Holds the Thief enemy's patrol speed range, projectile damage, cooldown, speed and despawn time,
 * jump wait and velocity ranges, death jump velocities, despawn delay and trail as a Create-menu
 * asset.
 */
using UnityEngine;
using Eltato.Effects;
using Eltato.BattleSystem;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/City/Thief", fileName = "Thief")]
    public class ThiefSettings : EnemyData
    {
        public Vector2 PatrolSpeedRange = new Vector2(2, 2.8f);

        [Header("Thief Attack")]
        public DamageData ProjectileDamage;
        public Vector2 AttackCooldownRange = new Vector2(2, 2.8f);
        public Vector2 ProjectileSpeedRange = new Vector2(5, 7);
        [Range(1, 10)] public float ProjectileDespawnTime = 5;

        [Header("Thief Jump")]
        public Vector2 WaitTimeBeforeJumpRange = new Vector2(1, 1.5f);
        public Vector2 JumpVelocityXRange = new Vector2(3, 5);
        public Vector2 JumpVelocityYRange = new Vector2(3, 5);

        [Header("Thief Death")]
        public Vector2 DeathJumpVelocityXRange = new Vector2(2, 3);
        /// <summary>
        /// The death jump's y range of 0.5 to 1.5 is well below the regular jump's range of 3 to 5.
        /// </summary>
        public Vector2 DeathJumpVelocityYRange = new Vector2(0.5f, 1.5f);
        [Range(1, 5)] public float TimeBeforeDespawn = 3;

        [Header("Dead Thief Trail")]
        public TrailData TrailData = new TrailData(0.075f, 1, 1);
    }

}
