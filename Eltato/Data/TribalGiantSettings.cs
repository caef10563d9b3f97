/*
 * Tribal giant tuning asset with skull and impact damage, idle and speed values, then skull
 * attack, jump attack and death groups shown under inspector headers.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/FloatLands/Tribal Giant", fileName = "TribalGiant")]
    public class TribalGiantSettings : EnemyData
    {
        public DamageData SkullDamage;
        public DamageData ImpactDamage;

        [Range(0f, 5f)] public float IdleTime = 2f;
        /// <summary>
        /// Each Vector2 here holds a pair of numbers. Every default keeps x below y, but nothing in
        /// this class orders them.
        /// </summary>
        public Vector2 PatrolSpeedRange = new Vector2(1f, 1.5f);
        [Range(1f, 4f)] public float BattleAnimationSpeed = 1.5f;
        public Vector2 RetreatRangeDistance = new Vector2(3.5f, 5f);
        public Vector2 BattleSpeedRange = new Vector2(2.5f, 3f);

        [Header("Skull Attack")]
        [Range(0f, 4f)] public float SkullAttackDistanceToAttack = 2f;
        [Range(0f, 3f)] public float TimeBeforeSkullAttack = 1f;

        [Header("Jump Attack")]
        public Vector2 DistanceRangeToJump = new Vector2(5f, 8f);
        [Range(0f, 30f)] public float Gravity = 5f;
        [Range(0f, 20f)] public float JumpXSpeed = 13f;
        public Vector2 JumpYSpeedRange = new Vector2(9.5f, 14f);

        [Header("Death")]
        public Vector2 SkullVelocity = new Vector2(4f, 4f);
        /// <summary>
        /// Min keeps the inspector value at zero or above; the default is 7.5.
        /// </summary>
        [Min(0)] public float SkullLifetime = 7.5f;
        [Range(0f, 500f)] public float SkullTorque = 300f;

        /// <summary>
        /// The default has a negative x of -7 against a positive y of 8, unlike SkullVelocity's (4,
        /// 4).
        /// </summary>
        public Vector2 DeathVelocity = new Vector2(-7f, 8f);
        public float DeathWaitTime = 3f;
    }
}
