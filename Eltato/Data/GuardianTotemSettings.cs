/*
 * Tuning for the temple guardian totem: beam and orb damage, and speed ranges for patrol and
 * combat. It also holds timings for each movement phase, the chance of each attack, cast and
 * cooldown times for both attacks, and its explosion on death.
 */
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Temple/Guardian Totem",
        fileName = "GuardianTotem")]
    public class GuardianTotemSettings : EnemyData
    {
        [Header("Beam Settings")]
        public BattleSystem.DamageData BeamDamage;
        [Header("Orb Settings")]
        public BattleSystem.DamageData OrbDamage;
        [VectorSlider(1f, 4f)]
        public Vector2 PatrolSpeedRange = new Vector2(2, 3);
        [VectorSlider(1f, 4f)]
        public Vector2 CombatSpeedRange = new Vector2(3, 3.5f);

        [Header("Movement")]
        [Range(.1f, 3f)]
        public float IdleTime = 1;
        [Range(.1f, 3f)]
        public float MoveToPlayerTime = 1;
        [Range(.1f, 3f)]
        public float MoveAwayTime = 1;
        [Range(.1f, 3f)]
        public float GoBackInsideTime = .5f;
        /// <summary>
        /// Range only limits the Inspector slider; defaults such as 0.5 here sit near the low end
        /// of a 0 to 100 scale.
        /// </summary>
        [Range(0, 100)]
        public float AttackKnockbackDistance = .5f;
        [Range(0, 100)]
        public float AttackKnockbackTime = .8f;
        [Range(0, 100)]
        public float PlayerMinDistance = 2f;

        /// <summary>
        /// The two default chances add up to 100, with 50 for the beam and 50 for the orb. These
        /// are independent fields, so editing one in the Inspector leaves the other as it is.
        /// </summary>
        [Header("Attack Percent Chances")]
        [Range(0, 100)]
        public float BeamPercentage = 50;
        [Range(0, 100)]
        public float OrbPercentage = 50;

        [Range(.5f, 2)]
        public float BeamCastTime = 1;
        [Range(.5f, 5f)]
        public float BeamCooldownTime = 3f;
        [Range(.5f, 3f)]
        public float BeamDuration = 2f;


        [Range(.5f, 3f)]
        public float OrbCastTime = 1;
        [Range(.5f, 5f)]
        public float OrbCooldownTime = 3f;

        [Range(1f, 8f)]
        public float OrbVelocity = 4f;

        [Header("Death")]
        [Range(0.5f, 3f)]
        public float ExplosionRadius = 1f;
        [Range(0.05f, 0.5f)]
        public float SpawnExplosionWaitTime = .1f;
    }
}
