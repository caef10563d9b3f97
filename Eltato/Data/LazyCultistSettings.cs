/*
 * Lazy cultist tuning asset: attack damage, patrol and follow speed pairs, a retreat distance,
 * patrol idle and walk times, an attack cooldown and a flip update interval, each with an
 * inspector slider.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data {
    [CreateAssetMenu (menuName = "Scriptable Objects/Settings Areas/Cathedral/LazyCultist", fileName = "LazyCultist")]
    public class LazyCultistSettings : EnemyData {
        public DamageData AttackDamageData;

        [VectorSlider (.5f, 3f)]
        public Vector2 PatrolSpeedRange = new Vector2 (1, 1.5f);

        /// <summary>
        /// The follow pair defaults to (1.5, 2), above the patrol pair's (1, 1.5).
        /// </summary>
        [VectorSlider (.5f, 3f)]
        public Vector2 FollowSpeedRange = new Vector2 (1.5f, 2);

        [Range (1, 3f)]
        public float RetreatDistance = 1.5f;

        [Range (1, 4f)]
        public float PatrolIdleTime = 2f;

        [Range (1, 8f)]
        public float PatrolWalkTime = 5;

        [Range (.1f, 5f)]
        public float AttackCooldown = 3;

        [Range (.1f, 2f)]
        public float UpdateFlipTime = 1f;
    }
}
