/*
 * Small fish tuning: paired movement curves, an area size, curve and idle durations, and sliders
 * for the explosion wait and explosion time.
 */
using UnityEngine;

namespace Eltato.Data {
    public partial class SmallFishSettings : EnemyData {
        /// <summary>
        /// X reaches 0.5 at input 0.4 and Y reaches it at 0.6, and both end at (1,1), so for equal
        /// input the X curve runs ahead of Y.
        /// </summary>
        public AnimationCurve XMovementCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.4f, 0.5f, Mathf.Sqrt (3), Mathf.Sqrt (3)), new Keyframe (1f, 1f));
        public AnimationCurve YMovementCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.6f, 0.5f, Mathf.Sqrt (3), Mathf.Sqrt (3)), new Keyframe (1f, 1f));

        [VectorSlider (0.1f, 2f)]
        public Vector2 Area = new Vector2 (1f, 1f);

        [Range (2f, 10f)]
        public float CurveDuration = .8f;

        [Range (2f, 10f)]
        public float IdleTime = 5f;

        [Range (0.5f, 5f)]
        public float ExplodeWaitTime = 2f;

        [Range (1f, 3f)]
        public float ExplosionTime = 1f;
    }
}
