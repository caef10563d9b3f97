/*
 * Tuning for the temple dark insect: speed, cooldowns and attack distance, an idle patrol area, a
 * rectangle for random movement, and two easing curves for movement on each axis.
 */
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Temple/DarkInsect",
        fileName = "DarkInsect")]
    public class DarkInsectSettings : EnemyData
    {
        [Range(2f, 5f)]
        public float Speed = 3f;
        [Range(0f, 2.5f)]
        public float AtkCooldown = 1f;
        [Range(0f, 2f)]
        public float MovementCooldown = 1f;
        [Range(1f, 5f)]
        public float DistanceToAttack = 2f;

        [Header("Idle Area Patrol")]
        [Range(0.5f, 3f)]
        public float PatrolAreaRadius = 1.2f;
        [Range(0, 4)]
        public float PatrolWaitTime = 2f;
        [Range(0, 4)]
        public float PatrolMoveTime = 1f;

        [Header("Random Movement")]
        public Vector2 RandomMovementRectSize = new Vector2(2, 1);
        public Vector2 RandomMovementOffset = new Vector2(0, 1.5f);

        /// <summary>
        /// Both curves run from 0 at time 0 to 1 at time 1. CurveX reaches 0.5 at time 0.4 and
        /// CurveY reaches it at time 0.6, each with slope √3 (about 1.73) at that key, so X leads
        /// and Y lags.
        /// </summary>
        [Header("Move Curves")]
        public AnimationCurve CurveX = new AnimationCurve(
               new Keyframe(0, 0),
               new Keyframe(.4f, .5f, Mathf.Sqrt(3), Mathf.Sqrt(3)),
               new Keyframe(1, 1));

        public AnimationCurve CurveY = new AnimationCurve(
          new Keyframe(0, 0),
          new Keyframe(.6f, .5f, Mathf.Sqrt(3), Mathf.Sqrt(3)),
          new Keyframe(1, 1));
    }
}
