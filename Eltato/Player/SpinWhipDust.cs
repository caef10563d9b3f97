/*
 * Shows its dust sprite on enable only when there is ground under its full width. Five points
 * spread across raycastWidth each cast a short ray down against groundLayer, and a single miss
 * hides the sprite. The check runs only on enable, not while the object stays active.
 */
using System.Collections.Generic;
using Eltato.Effects;
using UnityEngine;

namespace Eltato.Player
{
	public class SpinWhipDust : MonoBehaviour
	{
		[Space]
		[SerializeField]
		private SpriteRenderer spriteRenderer;

		[SerializeField]
		private LayerMask groundLayer;

		[SerializeField]
		private float raycastLenght = 0.1f;
		[SerializeField]
		private float raycastWidth = 1f;

		private void OnEnable()
		{
			if (CheckGround())
				spriteRenderer.forceRenderingOff = false;
			else
				spriteRenderer.forceRenderingOff = true;
		}

		public bool CheckGround()
		{
			return RayCastGroundCheck(raycastLenght);
		}

		private bool RayCastGroundCheck(float rayLength)
		{
			var points = GeneratePoints();

			foreach (var point in points)
			{
				var ground = Physics2D.Raycast(point, Vector2.down, rayLength, groundLayer);
				if (!ground)
				{
					return false;
				}
			}

			return true;
		}

		private List<Vector2> GeneratePoints()
		{
			var points = new List<Vector2>();

			var y = transform.position.y;

			// The step is a fifth of raycastWidth. With a width of 1, the points sit at x offsets
			// of -0.4, -0.2, 0, 0.2 and 0.4, spanning four fifths of the width.
			var width10 = raycastWidth / 5;
			points.Add(new Vector2(transform.position.x - width10 * 2, y));
			points.Add(new Vector2(transform.position.x - width10, y));

			points.Add(new Vector2(transform.position.x, y));
			
			points.Add(new Vector2(transform.position.x + width10, y));
			points.Add(new Vector2(transform.position.x + width10 * 2, y));

			return points;
		}

		private void OnDrawGizmos()
		{
			DrawGizmos();
		}

		public void DrawGizmos()
		{
			// The gizmo rays use the same points but a fixed length of 0.1, independent of
			// raycastLenght.
			var rayLength = 0.1f;

			DrawRays(rayLength);
		}

		private void DrawRays(float rayLength)
		{
			var points = new List<float>();

			var width10 = raycastWidth / 5;
			points.Add(transform.position.x - width10 * 2);
			points.Add(transform.position.x - width10);

			points.Add(transform.position.x );
			
			points.Add(transform.position.x + width10);
			points.Add(transform.position.x + width10 * 2);

			foreach (var point in points)
            {
				var posBottomLine = new Vector2(point, transform.position.y);
				Gizmos.DrawLine(posBottomLine, posBottomLine + Vector2.down * rayLength);
			}
		}

	}
}
