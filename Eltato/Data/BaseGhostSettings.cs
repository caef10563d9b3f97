/*
 * Abstract tuning base with follow and chase distances, a trail setup, move and spell timings, and
 * a movement area with an offset and two easing curves.
 */
using Eltato.Effects;
using UnityEngine;

namespace Eltato.Data
{
    public abstract class BaseGhostSettings : EnemyData
    {
        [Range(2, 6)]
        public float StartFollowDistance = 4f;
        [Range(0, 2)]
        public float ChaseRangeExtraDistance = 2;

        public TrailData trailData = new TrailData(0.075f, 1f, 1.5f);

        [Header("Times")]
        [Range(1, 5)]
        public float MoveTime = 3;
        [Range(0, 5)]
        public float SpellCooldown = 1f;

        [Header("Movement")]
        [VectorSlider(0, 1)]
        public Vector2 AreaOffset = new Vector2(0, 1);
        [VectorSlider(0.1f, 10)]
        public Vector2 MoveAreaSize = new Vector2(3, 2);
        /// <summary>
        /// CurveX passes through (0,0), (0.4,0.5) and (1,1). Its middle key has in and out tangents
        /// of √3 ≈ 1.73, a 60° slope, while the end keys keep flat default tangents. CurveY uses
        /// the same shape with its midpoint at time 0.6, so the two axes reach their halfway value
        /// at different times.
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
    }
}
