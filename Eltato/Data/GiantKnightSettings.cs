/*
 * Giant knight tuning asset for the cathedral, grouped in the inspector as attack, forward steps,
 * backward steps, death and sword death. The attack values cover slow movement, a cooldown and a
 * wave count with spawn spacing and timing. The death groups set the explosion area and timing
 * plus the flung sword's lifetime, torque and x and y ranges.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data {
    [CreateAssetMenu (menuName = "Scriptable Objects/Settings Areas/Cathedral/GiantKnight", fileName = "GiantKnight")]
    public class GiantKnightSettings : EnemyData {
        [Header ("Attack")]
        public DamageData AttackDamageData;

        [Range (0.1f, 1)]
        public float MoveSpeed = 0.45f;

        [Range (0.1f, 3f)]
        public float MoveIdleTime = 2f;

        [Range (0.1f, 6f)]
        public float Cooldown = 3f;

        [Range (1, 20f)]
        public int WavesAmount = 5;

        public float TimeBetweenSpawns = 0.2f;
        public float SpawnsDistance = .8f;
        public float CheckGroundDistance = 6f;

        [Header ("Forward Steps")]
        [Range (1, 5)]
        public int MinSteps = 1;

        [Range (1, 5)]
        public int MaxSteps = 3;

        [Header ("Backward Steps")]
        [Range (1, 5)]
        public int MinStepsBack = 3;

        [Range (1, 5)]
        public int MaxStepsBack = 7;

        [Header ("Death")]
        [VectorSlider (1, 3f)]
        public Vector2 ExplosionArea = new Vector2 (2, 1.5f);

        [Range (1, 4f)]
        public float DeathWaitTime = 2f;

        [Range (0.1f, 0.5f)]
        public float TimeBetweenExplosions = 0.2f;

        [Header ("Sword Death Settings")]
        [Range (5, 10)]
        public float SwordLifetime = 7.5f;

        [Range (200, 500)]
        public float SwordTorque = 300;

        [VectorSlider (1, 10)]
        public Vector2 SwordXRange = new Vector2 (-4, 4);

        [VectorSlider (1, 10)]
        public Vector2 SwordYRange = new Vector2 (5, 8);
    }
}
