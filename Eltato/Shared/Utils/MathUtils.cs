/*
 * Angle helpers in degrees for 2D: direction vectors from angles, angles between points, and
 * normalising.
 */
using UnityEngine;

namespace Eltato.Shared.Utils
{
    public static class MathUtils
    {
        /// <summary>
        /// The angle of the line from origin to target, counterclockwise from the right, in 0..360
        /// degrees: a target straight up gives 90, straight down 270.
        /// </summary>
        public static float TargetAngle360(Vector3 origin, Vector3 target)
        {
            var difference = target - origin;
            return NormalizeAngle(Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg);
        }

        /// <summary>
        /// The vector of the given length pointing at the angle, counterclockwise from the right:
        /// 90 degrees with length 2 gives (0, 2).
        /// </summary>
        public static Vector2 AngleToDirection(float angle, float length = 1f)
        {
            var radians = angle * Mathf.Deg2Rad;
            return new Vector2(Mathf.Cos(radians), Mathf.Sin(radians)) * length;
        }

        /// <summary>
        /// 1 / cos of an angle in degrees: 60 gives 2.
        /// </summary>
        public static float Secant(float angle)
        {
            return 1f / Mathf.Cos(angle * Mathf.Deg2Rad);
        }

        /// <summary>
        /// The same angle in 0 (inclusive) to 360 (exclusive) degrees: -90 gives 270, 450 gives 90.
        /// </summary>
        public static float NormalizeAngle(float angle)
        {
            return Mathf.Repeat(angle, 360f);
        }
    }
}
