/*
 * Holds the Kraken enemy's claw and beam damage, idle jump timing and velocity ranges, battle
 * cooldown ranges, claw reach, beam angle and rotation speed, and death explosion values as a
 * Create-menu asset.
 */
using UnityEngine;
using Eltato.BattleSystem;
using Eltato.Effects;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Eltato/Kraken", fileName = "Kraken")]
    public class KrakenSettings : EnemyData
    {
        public DamageData ClawDamageData;
        public DamageData BeamDamageData;

        public Vector2 WaitTimeBeforeJumpRange = new Vector2(3, 5);
        public Vector2 IdleJumpVelocityXRange = new Vector2(1, 3);
        public Vector2 IdleJumpVelocityYRange = new Vector2(1, 3);

        /// <summary>
        /// In each cooldown pair the default x is below y: 3–4, 2–3 and 3–4.
        /// </summary>
        [Header("Battle Cooldown Ranges")]
        public Vector2 FollowJumpCooldownRange = new Vector2(3, 4f);
        public Vector2 ClawCooldownRange = new Vector2(2, 3f);
        public Vector2 BeamCooldownRange = new Vector2(3, 4f);

        [Header("Claw Attack"), Range(1, 5)] public float ClawMaxDistance = 2;

        [Header("Beam Attack")]
        [Range(-180, -10)] public float InitBeamAngle = -60;
        [Range(10, 200)] public float BeamRotationSpeed = 60;

        [Header("Death"), Range(1, 4)] public float ExplosionRadius = 2;
        [Range(0.05f, 0.5f)] public float ExplosionSpawnTime = 0.2f;
        [Range(1, 5)] public float DeathWaitTime = 3;
    }
}
