/*
 * Big insect tuning asset with speed, cooldowns and attack distance, idle patrol area values, a
 * random movement rectangle, and separate X and Y move curves.
 */
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Forest/BigInsect", fileName = "BigInsect")]
    public class BigInsectSettings : EnemyData
    {
        [Range(2f, 5f)] public float Speed = 3f;
        [Range(0f, 2.5f)] public float AtkCooldown = 1f;
        [Range(0f, 2f)] public float MovementCooldown = 1f;
        [Range(1f, 5f)] public float DistanceToAttack = 2f;

        [Header("Idle Area Patrol")]
        [Range(0.5f, 3f)] public float PatrolAreaRadius = 1.2f;
        [Range(0, 4f)] public float PatrolWaitTime = 2f;
        [Range(0, 4f)] public float PatrolMoveTime = 1f;

        [Header("Random Movement")]
        public Vector2 RandomMovementRectSize = new Vector2(2f, 1f);
        public Vector2 RandomMovementOffset = new Vector2(0f, 1.5f);

        [Header("Move Curves")]
        public AnimationCurve CurveX = new AnimationCurve(
            new Keyframe(0f, 0f),
            new Keyframe(0.4f, 0.5f, Mathf.Sqrt(3), Mathf.Sqrt(3)),
            new Keyframe(1f, 1f));
        public AnimationCurve CurveY = new AnimationCurve(
            new Keyframe(0f, 0f),
            new Keyframe(0.6f, 0.5f, Mathf.Sqrt(3), Mathf.Sqrt(3)),
            new Keyframe(1f, 1f));
    }
}
