/*
 * Math helpers for spreading a row of ray origins along a width, padded by the physics contact
 * offset on each side.
 */
using UnityEngine;

namespace Eltato.Player
{
	public static class RaycastChecker
	{
		public static float GetRaycastSpacing(float size, int count)
		{
			// With one ray or none the divisor would be zero or negative. For example, size 1 and
			// count 3 give a spacing of (1 + 2 × offset) / 2.
			count = Mathf.Clamp(count, 2, int.MaxValue);
			return (size + 2f * Physics2D.defaultContactOffset) / (count - 1);
		}

		public static Vector2 GetInitialOrigin(Vector2 origin)
		{
			var initialOrigin = origin;
			initialOrigin.y += Physics2D.defaultContactOffset;
			initialOrigin.x -= Physics2D.defaultContactOffset;

			return initialOrigin;
		}

		public static Vector2 GetOffsetOrigin(Vector2 origin, int index, float spacing)
		{
			var offsetOrigin = origin;
			offsetOrigin.x += index * spacing;

			return offsetOrigin;
		}

		public static float GetNormalAngle(Vector2 normal) => Vector2.SignedAngle(Vector2.up, normal);
	}
}
