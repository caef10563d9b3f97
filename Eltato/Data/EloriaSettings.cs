/*
 * Eloria boss tuning asset for the cathedral. It holds four damage entries and idle and distance
 * values, then one inspector group per attack, each opening with a 0-100 chance slider. Unity
 * stores serialized values by field name, so renaming any field here drops its saved value in
 * existing assets unless the old name is carried over with FormerlySerializedAs.
 */
using System;
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data {
    [CreateAssetMenu (menuName = "Scriptable Objects/Settings Areas/Cathedral/Eloria", fileName = "Eloria")]
    public class EloriaSettings : EnemyData {
        public DamageData SpheresDamage;
        public DamageData SpellDamage;
        public DamageData RootsWaveDamage;
        public DamageData GardenGrouwthDamage;

        public float IdleTime = 2;
        public Vector2 AverageDistance = new Vector2 (2, 3);
        public Vector2 DeathVelocity = new Vector2 (-3, 3);

        [Header ("Spheres")]
        [Range (0f, 100)]
        public float SpheresChance = 30f;

        public float FlightSpeed = 10;

        public float SpheresRadius = 1;

        [Range (1f, 10)]
        public int SpheresCount = 3;

        public Vector2 SpheresRangeTimeMoving = new Vector2 (5, 10);
        public float SpheresDelayToAttack = 0.5f;

        [Tooltip ("The time to complete a lap")]
        public float SpheresRotationDuration = 1;

        public float SpheresSpeed = 5;
        public float SpheresAttackSpeed = 1;

        [Header ("Spell")]
        [Range (0f, 100)]
        public float SpellChance = 30f;

        public float SpellSpeed = 10;

        [Header ("Roots Wave")]
        [Range (0f, 100)]
        public float RootsWaveChance = 30f;

        /// <summary>
        /// The default of (1, 0) is non-zero only on x.
        /// </summary>
        public Vector2 BackJumpDistance = new Vector2 (1, 0);

        [Range (0f, 2f)]
        public float BackJumpDuration = 0.5f;

        [Range (0f, 2f)]
        public float DelayToSpawnRoots = 0.2f;

        public float RootsWaveSpeed = 3;

        /// <summary>
        /// Slider from 0 to 0.5 with a default of 0.1. Zero is allowed by the slider.
        /// </summary>
        [Range (0f, 0.5f)]
        public float RootsWaveSpawnFrequency = 0.1f;

        [Header ("Garden Growth")]
        [Range (0f, 100)]
        public float GardenGrowthChance = 10f;

        /// <summary>
        /// An int among float settings; the slider-free fields below it accept any value in the
        /// inspector.
        /// </summary>
        public int GardenGrowthSafePoints = 2;
        public float GardenGrouwthDistance = 1;
        public float GardenGrouwthSpacing = 1;
        public float GardenGrouwtPreparation = 2;
        public float GardenGrouwthDuration = 2;
    }
}
