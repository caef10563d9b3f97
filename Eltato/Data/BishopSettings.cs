/*
 * Holds the tuning for the Bishop enemy: close-attack and scythe damage, follow and flee values,
 * chances after a teleport, a movement area with easing curves, close-range and throw attack
 * timing, and two trails. The #region blocks only fold the editor view and do not change the
 * class. Every field is public and read directly.
 */
using Eltato.BattleSystem;
using Eltato.Effects;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Cathedral/Bishop", fileName = "Bishop")]
    public class BishopSettings : EnemyData
    {
        [Header("Close Attack Movement")]
        public DamageData CloseAttackDamageData;

        [Header("Throw Attack")] 
        public DamageData ScytheAttackDamageData;
        
        #region Stopping and Avoiding
        [Range(2, 10)]
        public float StartFollowDistance = 4f;
        [Range(0, 5)] 
        public float ChaseRangeExtraDistance = 2;

        [Header("Chances")]
        [Range(0, 100f)]
        public float FleeChance = 50f;
        #endregion

        #region RandomBehaviour

        [Header("After Teleport Chances")]
        [Range(0, 100f)] 
        public float StayIdleChance = 20f;
        [Range(0, 100f)] 
        public float CloseAttackChance = 40f;
        [Range(0, 100f)] 
        public float ThrowAttackChance = 40f;

        #endregion

        #region Movement
        [Header("Moving")]
        [VectorSlider(0.1f, 10)]
        public Vector2 MoveAreaSize = new Vector2(5, 0.5f);
        [VectorSlider(0, 10)]
        public Vector2 AreaOffset = new Vector2(0, 1.5f);
        [Range(0, 3)]
        public float MoveTime = 1.6f;
        /// <summary>
        /// These two curves use the same keys as those in BaseGhostSettings, with the middle key at
        /// time 0.4 for X and 0.6 for Y.
        /// </summary>
        public AnimationCurve CurveX = new AnimationCurve
        (
            new Keyframe(0, 0),
            new Keyframe(0.4f, 0.5f, Mathf.Sqrt(3), Mathf.Sqrt(3)),
            new Keyframe(1, 1)
        );
        public AnimationCurve CurveY = new AnimationCurve
        (
            new Keyframe(0, 0),
            new Keyframe(0.6f, 0.5f, Mathf.Sqrt(3), Mathf.Sqrt(3)),
            new Keyframe(1, 1)
        );
        #endregion

        #region AttackCloseRange
        [Header("Close Attack")] 
        [Range(0.1f, 5)] 
        public float CloseAttackCooldown = 2f;
        [Range(0.5f, 3)] 
        public float DistanceFromPlayer = 1f;
        [Range(0.1f, 2)] 
        public float CloseAttackAfterMoveTime = 0.75f;
        /// <summary>
        /// Both keys carry tangents of √3. The curve still reaches 0.5 at time 0.5, but its slope
        /// falls from about 1.73 at each end to about 0.63 in the middle, so it starts and finishes
        /// fast and slows through the centre.
        /// </summary>
        public AnimationCurve CloseAttackCurve = new AnimationCurve
        (
            new Keyframe(0, 0, Mathf.Sqrt(3), Mathf.Sqrt(3)),
            new Keyframe(1, 1, Mathf.Sqrt(3), Mathf.Sqrt(3))
        );
        [Range(0.1f, 5f)] 
        public float CloseAttackMoveDistance = 2;
        [Range(0.1f, 5)] 
        public float CloseAttackTime = 0.5f;

        #endregion
        
        #region AttackFarRange

        [Range(0 ,5)] 
        public float ThrowAttackCooldown = 3f;
        [Range(0f, 80f)] 
        public float NewPositionAngle = 45;
        [Range(0.1f, 10)]
        public float NewPositionDistance = 4;
        [Range(2, 10)] 
        public float ScytheSpeed = 4.5f;
        
        #endregion
        
        #region Trail

        [Header("Trails")] 
        public TrailData BodyTrail = new TrailData(0.075f, 0.4f, 1);
        public TrailData ScytheTrail = new TrailData(0.075f, 0.2f, 1);

        #endregion
    }
}
