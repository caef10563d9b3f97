/*
 * Small insect tuning asset with follow and collision distances, idle patrol radius and return
 * speed, and move times. It also holds X and Y easing curves and two offset-and-size rectangles,
 * one for moving near the target and one for escaping.
 */
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Forest/SmallInsect", fileName = "SmallInsect")]
    public class SmallInsectSettings : EnemyData
    {
        [Range(0f, 6f)] public float StartFollowDistance = 2f;
        [Range(0f, 5f)] public float ChaseRangeExtraDistance = 1f;
        [Range(0f, 5f)] public float CollisionDistance = 1f;

        [Header("Idle Area Patrol")]
        [Range(0f, 3f)] public float PatrolAreaRadius = 1.2f;
        [Range(1f, 5f)] public float ReturnToOriginSpeed = 3f;

        [Header("Times")]
        [Range(0, 4f)] public float PatrolWaitTime = 2f;
        [Range(0, 4f)] public float PatrolMoveTime = 1f;
        [Range(1f, 5f)] public float FarFromPlayerMoveTime = 1.5f;
        [Range(1f, 5f)] public float CloseToPlayerMoveTime = 1f;

        [Header("Move Curves")]
        public AnimationCurve CurveX = new AnimationCurve(
            new Keyframe(0f, 0f, 0f, 0f),
            new Keyframe(0.4f, 0.5f, Mathf.Sqrt(3), Mathf.Sqrt(3)),
            new Keyframe(1f, 1f, 0f, 0f));
        public AnimationCurve CurveY = new AnimationCurve(
            new Keyframe(0f, 0f, 0f, 0f),
            new Keyframe(0.6f, 0.5f, Mathf.Sqrt(3), Mathf.Sqrt(3)),
            new Keyframe(1f, 1f, 0f, 0f));

        [Header("Near Target Move Area")]
        [VectorSlider(0, 1f)] public Vector2 AreaOffset = new Vector2(0f, 0f);
        [VectorSlider(0, 1f)] public Vector2 MoveAreaSize = new Vector2(0.5f, 0.25f);

        [Header("Runway Move Area")]
        [VectorSlider(0, 5f)] public Vector2 EscapeAreaOffset = new Vector2(0f, 1f);
        [VectorSlider(0, 5f)] public Vector2 EscapeMoveAreaSize = new Vector2(2f, 2f);
    }
}
