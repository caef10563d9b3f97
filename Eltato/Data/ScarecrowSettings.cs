/*
 * Holds the Scarecrow enemy's death wait, patrol and follow speed ranges, follow update and
 * retreat timing, summon spawn waits, and crow damage, cooldown, lifetime and speed as a
 * Create-menu asset.
 */
using UnityEngine;
using Eltato.BattleSystem;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/City/Scarecrow", fileName = "Scarecrow")]
    public class ScarecrowSettings : EnemyData
    {
        [Range(0, 6)] public float DeathWaitTime = 3;

        [VectorSlider(1, 10)] public Vector2 PatrolSpeedRange = new Vector2(2, 3);
        [VectorSlider(1, 10)] public Vector2 FollowSpeedRange = new Vector2(2.5f, 3.5f);
        [Range(0.2f, 1.2f)] public float UpdateFollowDirection = 0.6f;
        [Range(0.5f, 5)] public float RetreatTime = 2;

        /// <summary>
        /// This field has no initializer, so a new asset starts it at 0, the low end of its slider.
        /// </summary>
        [Range(0, 1)] public float WaitTimeBetweenSpawns;
        [Header("Attack"), Range(0.2f, 1.2f)]
        public float SpawnWaitTimeAfterSummon = 0.5f;

        [Header("Crow Settings")]
        public DamageData CrowDamageData;
        [Range(0, 10)] public float CooldownTime = 5;
        [Range(0, 30)] public float CrowLifetime = 15;
        [VectorSlider(4, 20)] public Vector2 CrowSpeedRange = new Vector2(6, 7);
    }
}
