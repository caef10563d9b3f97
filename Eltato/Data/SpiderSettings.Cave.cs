/*
 * Holds the Spider enemy's gravity scale, chase extra distance, flip timer, speed ranges for
 * patrol, follow and retreat, retreat cooldown and distance, and jump cooldown and reach as a
 * Create-menu asset.
 */
using UnityEngine;
using Eltato.Level;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Cave/Spider", fileName = "Spider")]
    public partial class SpiderSettings : EnemyData
    {
        [Range(1, 10)] public float GravityScale = 3;
        [Range(0, 4)] public float ChaseRangeExtraDistance = 2;
        [Range(0.1f, 0.9f)] public float FlipToPlayerTimer = 0.5f;

        [Header("Patrol")]
        public Vector2 PatrolSpeedRange = new Vector2(2, 2.8f);

        [Header("Follow")]
        public Vector2 FollowSpeedRange = new Vector2(3, 4f);

        [Header("Retreat")]
        public Vector2 RetreatSpeedRange = new Vector2(3, 4f);
        /// <summary>
        /// The retreat and jump cooldown defaults are both 4 to 6, with x below y.
        /// </summary>
        public Vector2 RetreatCooldownRange = new Vector2(4, 6);
        [Range(0.4f, 0.8f)] public float RetreatMinDistance = 0.6f;
        [Range(0.5f, 2f)] public float RetreatDuration = 1;

        [Header("Jump")]
        public Vector2 JumpCooldownRange = new Vector2(4, 6);
        [Range(2, 4)] public float JumpMaxDistance = 3;

        
    }
}
