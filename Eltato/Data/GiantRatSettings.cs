/*
 * Tuning for the temple giant rat: damage for its melee hit and thrown rocks, and speed ranges for
 * patrol and following. It also sets attack and stomp distances with their cooldowns, rock launch
 * speeds, and the club and wait timings after death.
 */
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Temple/Giant Rat",
        fileName = "GiantRat")]
    public class GiantRatSettings : EnemyData
    {
        [Header("Attack")]
        public BattleSystem.DamageData AttackDamageData;

        [Header("Rock Settings")]
        public BattleSystem.DamageData RockDamageData;

        [VectorSlider(.5f, 3f)]
        public Vector2 PatrolSpeedRange = new Vector2(1, 1.5f);

        [VectorSlider(.5f, 3f)]
        public Vector2 FollowSpeedRange = new Vector2(1.5f, 2f);

        /// <summary>
        /// Range only shapes the Inspector slider; values written by code or stored in the asset
        /// file are not clamped.
        /// </summary>
        [Range(2f, 4f)]
        public float AttackDistance = 3;
        [Range(.5f, 3f)]
        public float RetreatTime = 1;
        [Range(.1f, 4)]
        public float AttackCooldown = 1;

        [Header("Stomp")]
        [Range(3f, 9f)]
        public float StompDistance = 6;
        [Range(.1f, 8f)]
        public float StompCooldown = 5;

        [Range(2f, 9f)]
        public float RockSpeedX = 4;
        [VectorSlider(.01f, 8f)]
        public Vector2 RockSpeedYLimit = new Vector2(3, 6);

        [Header("Death")]
        [Range(5f, 10f)]
        public float ClubLifetime = 7.5f;
        [Range(200f, 500f)]
        public float ClubTorque = 300;
        [VectorSlider(1f, 10f)]
        public Vector2 ClubXRange = new Vector2(-4, 4);
        [VectorSlider(1f, 10f)]
        public Vector2 ClubYRange = new Vector2(5, 8);

        /// <summary>
        /// Carries no Range attribute, so the Inspector shows a plain field with no slider limits.
        /// </summary>
        public float DeathWaitTime = 3f;
    }
}
