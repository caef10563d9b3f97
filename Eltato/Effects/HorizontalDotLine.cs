/*
 * Stretches a sliced sprite and a box collider between two transforms each physics step. Both are
 * centered at the midpoint and rotated so local x runs along the line; disabling hides both.
 */
using UnityEngine;

namespace Eltato.Effects
{
    public class HorizontalDotLine : MonoBehaviour
    {
        [Header("Config")]
        [SerializeField] private Transform pointA;
        [SerializeField] private Transform pointB;
        [SerializeField] private SpriteRenderer spriteRenderer;
        [SerializeField] private BoxCollider2D boxCol;
        [SerializeField] private float sizeY = 1;

        /// <summary>
        /// The difference is flattened to 2D: for A (4,3) and B (0,0) it is (4,3), which gives a 5
        /// by sizeY box at about 36.9 degrees.
        /// </summary>
        private Vector2 Size => pointA.position - pointB.position;
        private Vector2 BoxSize => new Vector2(Size.magnitude, sizeY);

        private void OnEnable()
        {
            // Places and sizes the line before the renderer and collider turn on, so the first
            // shown frame is already correct.
            FixedUpdate();
            spriteRenderer.enabled = true;
            boxCol.enabled = true;
        }

        private void OnDisable()
        {
            spriteRenderer.enabled = false;
            boxCol.enabled = false;
        }

        private void FixedUpdate()
        {
            UpdatePosition();
            UpdateSize();
        }

        private void UpdateSize()
        {
            var realSize = BoxSize;
            spriteRenderer.size = realSize;
            boxCol.size = realSize;
        }

        private void UpdatePosition()
        {
            var size = Size;
            var angle = Mathf.Atan2(size.y, size.x) * Mathf.Rad2Deg;

            transform.position = Vector3.Lerp(pointA.position, pointB.position, 0.5f);
            transform.rotation = Quaternion.Euler(0f, 0f, angle);
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.green;
            Gizmos.DrawWireCube(Vector3.Lerp(pointA.position, pointB.position, 0.5f), Size);
        }
    }
}
