/*
 * Disc knight tuning asset for the cathedral. It covers disc damage, patrol and alert movement,
 * attack range and cooldown, then the thrown disc's motion curve, distance, angle span and
 * timings, and finally a trail entry.
 */
using Eltato.BattleSystem;
using Eltato.Effects;
using UnityEngine;

namespace Eltato.Data {
    [CreateAssetMenu (menuName = "Scriptable Objects/Settings Areas/Cathedral/DiscKnight", fileName = "DiscKnight")]
    public class DiscKnightSettings : EnemyData {
        [Header ("Attack")]
        public DamageData DiscDamageData;

        [VectorSlider (.5f, 3f)]
        public Vector2 PatrolSpeedRange = new Vector2 (1, 1.5f);

        [Range (1.5f, 10f)]
        public float DeathWaitTime = 3;

        [Header ("Alert State")]
        [VectorSlider (.5f, 3f)]
        public Vector2 AlertSpeedRange = new Vector2 (1, 1.5f);

        [Range (0.5f, 4f)]
        public float AlertMoveTime = 2;

        [Range (0.5f, 4f)]
        public float AlertIdleTime = 2;

        [Range (1.5f, 10f)]
        public float AttackDistance = 5;

        [Range (0.1f, 10f)]
        public float AttackCooldown = 3;

        [Header ("Attack Disc")]
        public AnimationCurve DiscCurve = new AnimationCurve (new Keyframe (0, 0, Mathf.Sqrt (3), Mathf.Sqrt (3)), new Keyframe (1, 1));

        [Range (1f, 5f)]
        public float DiscDistance = 1.5f;

        /// <summary>
        /// Neither angle has a slider: MaxAngle defaults to 30 and MinAngle to -30, a span of 60
        /// centred on zero.
        /// </summary>
        public float MaxAngle = 30;
        public float MinAngle = -30;

        [Range (0.5f, 3f)]
        public float DiscMovementTime = 1;

        [Range (0.5f, 3f)]
        public float DiscIdleTime = 1;

        [Header ("Disc Trail")]
        public TrailData TrailData = new TrailData (0.075f, 0.5f, 1f);
    }
}
