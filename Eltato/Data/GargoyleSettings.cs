/*
 * Holds the Gargoyle enemy's tuning as a Create-menu asset: three damage entries, one ground
 * chance, five air chances, and the speeds, delays and distances for movement, dives, fireballs,
 * claw, death explosions and trail.
 */
using UnityEngine;
using Eltato.BattleSystem;
using Eltato.Effects;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/City/Gargoyle", fileName = "Gargoyle")]
    public class GargoyleSettings : EnemyData
    {
        public DamageData AirFireballDamage;
        public DamageData GroundFireballDamage;
        public DamageData ClawDamage;
        public float IdleTime = 2;

        /// <summary>
        /// Header and Range share one attribute list, so both apply only to GroundFireballChance.
        /// </summary>
        [Header("Ground Chances"), Range(0, 100)]
        public float GroundFireballChance = 70;

        /// <summary>
        /// The five air chance defaults add up to 20 + 30 + 20 + 20 + 10 = 100; the Air Chances
        /// header is attached only to MoveChance.
        /// </summary>
        [Header("Air Chances"), Range(0, 100)]
        public float MoveChance = 20;
        [Range(0, 100)] public float ShortDiveChance = 30;
        [Range(0, 100)] public float LongDiveChance = 20;
        [Range(0, 100)] public float AirFireballChance = 20;
        [Range(0, 100)] public float LandChance = 10;

        [Header("Movement")]
        public float HorizontalMovementDistance = 2;
        public float FlightSpeed = 1.2f;
        public float DescentSpeed = 3f;
        public float AscentSpeed = 3f;

        [Header("Short Dive")]
        public float ShortDivePreparationSpeed = 3f;
        public float DelayBeforeShortDive = 0.25f;
        public float ShortDiveSpeed = 5;

        [Header("Long Dive")]
        public float LongDiveAscentSpeed = 5;
        public float DelayBeforeLongDive = 0.5f;
        public float LongDiveSpeed = 5;

        [Header("Air Fireball")]
        public float AirFireballSpeed = 4;
        /// <summary>
        /// The slider spans 0 to 360, a full turn, and the default opening is 70.
        /// </summary>
        [Range(0, 360)] public float AirFireballOpeningAngle = 70;


        [Header("Ground Fireball")]
        public float GroundFireballSpeed = 4;
        public float GroundFireballDelayToNext = 0.5f;
        public int GroundFireballCount = 3;

        [Header("Claw Attack")]
        public float ClawMaxDistance = 1;

        [Header("Death")]
        public Vector2 DeathExplosionArea = new Vector2(1.5f, 1.5f);
        public float DeathFrequencyExplosion = 0.2f;
        public float DeathDuration = 4;

        [Header("VFX")]
        public TrailData TrailData = new TrailData(0.2f, 0.1f, 1);

    }

}
