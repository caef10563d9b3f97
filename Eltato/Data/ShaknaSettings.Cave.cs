/*
 * Holds the Shakna enemy's tuning as a Create-menu asset: gravity, idle time, the health
 * percentage for the second stage, damage entries, jump counts and curves for the Sheeva jump, and
 * then the chances, speeds and timings for the paw attack, diagonal jump, web spit and Sheeva
 * jump. It also holds the shock wave, death explosion, trail and second-stage color values.
 */
using UnityEngine;
using Eltato.Effects;
using Eltato.BattleSystem;

namespace Eltato.Data 
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Cave/Shakna", fileName = "Shakna")]
    public partial class ShaknaSettings : EnemyData 
    {

        [Range(0, 10)] public float Gravity = 1;
        /// <summary>
        /// IdleTime and the two Sheeva jump counts have no initializer, so a new asset starts them
        /// at 0.
        /// </summary>
        [Range(0, 10)] public float IdleTime;
        /// <summary>
        /// The default of 25 sits on a 0–100 slider, so this is a whole percentage, not a fraction.
        /// </summary>
        [Range(0, 100)] public float HealthPercentageSecondStage = 25;
        public DamageData PawAttackDamage;
        public DamageData WebSpitDamage;
        public int SheevaJumpsStageA;
        public int SheevaJumpsStageB;
        public AnimationCurve SheevaJumpCurve;
        public AnimationCurve SheevaFallCurve;
        public DamageData ShockWaveDamage;

        [Header("Paw Attack")]
        [Range(0, 100)] public float PawAttackChance = 50;
        [Range(1, 8)] public float WalkSpeed = 3;
        [Range(0.5f, 2)] public float RetreatTime = 1;
        [Range(1, 2)] public float PawDistanceToAttack = 1.5f;


        [Header("Diagonal Jump")]
        [Range(0, 100)] public float DiagonalJumpChance = 20;
        [Range(2, 8)] public float DiagonalJumpDistance = 8;
        [Range(1, 10)] public float DiagonalJumpXSpeed = 4;

        [Header("WebSpit")]
        [Range(0, 100)] public float WebSpitChance = 20;
        [Range(2, 6)] public float WebMinDistance = 3.5f;
        [Range(2, 9)] public float WebSpitSpeedX = 6f;
        public Vector2 WebSpitSpeedYLimit = new Vector2(1, 5);

        [Header("Sheeva Jump")]
        [Range(0, 100)] public float SheevaChance = 30;
        [Range(0.2f, 2)] public float SheevaJumpDuration = 0.6f;
        public float SheevaFallDuration = 0.6f;
        /// <summary>
        /// The before-fall default uses 0.5 for both x and y, while the after-jump default spans
        /// 0.3 to 1.
        /// </summary>
        [VectorSlider(0, 2)] public Vector2 SheevaTimeRangeAfterJump = new Vector2(0.3f, 1);
        [VectorSlider(0, 2)] public Vector2 SheevaTimeRangeBeforeFall = new Vector2(0.5f, 0.5f);


        [Space]
        public float ShockWaveSpeed = 3;
        public float ShockWaveFrequency = 0.3f;

        [Header("Death")]
        [VectorSlider(1f, 2.5f)] public Vector2 ExplosionAreaSize = new Vector2(1.8f, 1.5f);
        [Range(0.05f, 1)] public float SpawnExplosionTimer = 0.1f;
        [Range(2, 7)] public float DeathDuration = 4;

        [Header("Trail")]
        public TrailData TrailData = new TrailData(0.04f, 0.3f, 1);

        [Header("VFX")]
        public Color SecondStageColorLerp = Color.red;
        [Range(0.01f, 2f)] public float ColorLerpDuration = 0.2f;
        
    }
}
