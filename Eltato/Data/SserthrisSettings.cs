/*
 * Tuning for the temple boss Sserthris across two stages split at a health percentage. It holds
 * damage for each attack, plus attack, dodge and move-back chances and idle and move speeds for
 * each stage. It then sets dodge, dash, spit and blade motion, a trail effect, and a color shift
 * for the second stage.
 */
using Eltato.Effects;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Temple/Sserthris",
        fileName = "Sserthris")]
    public class SserthrisSettings : EnemyData
    {
        [Header("Damage")]
        public BattleSystem.DamageData VerticalDamage;
        public BattleSystem.DamageData HorizontalDamage;
        public BattleSystem.DamageData TailDamage;
        public BattleSystem.DamageData SpitDamage;
        public BattleSystem.DamageData BladeDamage;

        /// <summary>
        /// Set on a 0 to 100 scale, as a percentage of health rather than a fraction; the default
        /// is 25.
        /// </summary>
        [Range(0, 100)] public float HealthPercentageSecondStage = 25f;
        [Tooltip("X: Spit distance \nY: Blade distance")]
        public Vector2 AverageDistance = new Vector2(2f, 3f);
        public float DistanceToAttack = 1.2f;

        /// <summary>
        /// The four Stage A attack defaults add to 100 (25 + 25 + 20 + 30). Dodge and move-back
        /// chances sit in a separate group after the Space.
        /// </summary>
        [Header("Stage A")]
        [Range(0, 100)] public float VerticalAttackChanceStageA = 25;
        [Range(0, 100)] public float HorizontalAttackChanceStageA = 25;
        [Range(0, 100)] public float TailChanceStageA = 20;
        [Range(0, 100)] public float SpitChance = 30;
        [Space]
        [Range(0, 100)] public float DodgeChanceStageA = 50;
        [Range(0, 100)] public float MoveBackChanceStageA = 50;

        [Header("Variables Stage A")]
        public float IdleTimeStageA = 4;
        public float ForwardSpeedStageA = 7;
        public float BackwardSpeedStageA = 7;

        /// <summary>
        /// Stage B mirrors Stage A but swaps spit for blade throw. Its attack defaults also total
        /// 100 (25 + 25 + 20 + 30), and its dodge default rises from 50 to 75.
        /// </summary>
        [Header("Chances Stage B")]
        [Range(0, 100)] public float VerticalAttackChanceStageB = 25;
        [Range(0, 100)] public float HorizontalAttackChanceStageB = 25;
        [Range(0, 100)] public float TailChanceStageB = 20;
        [Range(0, 100)] public float ThrowBladeChance = 30;
        [Space]
        [Range(0, 100)] public float DodgeChanceStageB = 75;
        [Range(0, 100)] public float MoveBackChanceStageB = 50;

        [Header("Variables Stage B")]
        public float IdleTimeStageB = 3;
        public float ForwardSpeedStageB = 7;
        public float BackwardSpeedStageB = 7;

        [Header("Dodge")]
        public float DodgeMinDistanceFromPlayer = 4;
        public float DodgeSpeed = 7;
        public float DodgeDuration = .5f;
        public float DelayAfterDodge = 1;

        [Header("Dash")]
        public float CorneredDistance = 2;
        public float DelayAfterDash = 1;
        public float DashSpeed = 16;

        [Header("Spit")]
        public float SpitGravity = 2;
        public float SpitSpeed = 8;
        public Vector2 SpitYRange = new Vector2(1, 5);

        [Header("Blade")]
        public float BladeSpeed = 2;
        public float BladeWaitingTime = 2;

        [Header("VFX")]
        public TrailData TrailData = new TrailData(.02f, .1f, 1);
        [Space]
        public Color SecondStageColorLerp = Color.red;
        /// <summary>
        /// The Range floor of 0.01 keeps the lerp duration above zero in the Inspector.
        /// </summary>
        [Range(.01f, 2f)] public float ColorLerpDuration = .2f;
    }
}
