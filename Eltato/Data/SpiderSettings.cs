/*
 * Spider tuning data: three damage entries, a thread range and thread speed limits, fall and rise
 * curves, and smash range, shoot distance and attack speed limits.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data {
    public partial class SpiderSettings : EnemyData {
        public DamageData jumpAttackDamage;
        public DamageData threadAttackDamage;
        public DamageData furyDamage;

        public float threadRange = 5f;
        public Vector2 threadSpeedLimits = new Vector2 (1, 20);
        /// <summary>
        /// fallCurve leaves (0,0) with slope sqrt(3) and ends flat, so it changes fastest at the
        /// start. riseCurve starts flat and arrives at (1,1) with slope sqrt(3), so it changes
        /// fastest at the end.
        /// </summary>
        public AnimationCurve fallCurve = new AnimationCurve (new Keyframe (0, 0, Mathf.Sqrt(3), Mathf.Sqrt(3)), new Keyframe (1, 1));
        public AnimationCurve riseCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (1, 1, Mathf.Sqrt (3), Mathf.Sqrt (3)));
        public float smashRange = 5f;
        public float shootDistance = 5f;
        public Vector2 attackSpeedLimits = new Vector2 (1, 20);
    }
}
