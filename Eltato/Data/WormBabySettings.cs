/*
 * Worm baby tuning asset covering gravity, patrol speed, slope rotation, immerse and emerge
 * timing, jump velocity and rotation, and braking. None of these fields has inspector limits.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/FloatLands/Worm Baby", fileName = "WormBaby")]
    public class WormBabySettings : EnemyData
    {
        public float Gravity = 1f;
        public Vector2 PatrolSpeedRange = new Vector2(1f, 2f);
        public float SlopeRotationSpeed = 30f;
        public float ImmersedTime = 1f;
        public float EmergeOffsetX = 3f;
        public float PredictionDurationToEmerge = .5f;
        public Vector2 JumpVelocity = new Vector2(5f, 5f);
        /// <summary>
        /// The default is a negative -60 degrees, while JumpingRotationSpeed is a positive 70.
        /// </summary>
        public float DegreesOfJumpRotation = -60f;
        public float JumpingRotationSpeed = 70f;
        public float BrakingDuration = 1.2f;
        public float TimeToImmerse = 8f;
    }
}
