/*
 * Stretches a sliced sprite and a box collider between two transforms like the horizontal version.
 * Here they are turned so local y runs along the line, and sizeX sets the fixed width.
 */
using UnityEngine;

namespace Eltato.Effects
{
    public class VerticalDotLine : MonoBehaviour
    {
        [Header("Config")]
        [SerializeField] private Transform pointA;
        [SerializeField] private Transform pointB;
        [SerializeField] private SpriteRenderer spriteRenderer;
        [SerializeField] private BoxCollider2D boxCol;

        [Header("Vertical Dot Line")]
        [SerializeField] private float sizeX = 1;

        private void OnEnable()
        {
            // Places and sizes the line before showing it.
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
            var size = (Vector2)(pointA.position - pointB.position);
            UpdatePosition(size);

            var realSize = new Vector2(sizeX, size.magnitude);
            UpdateSize(realSize);
        }

        private void UpdateSize(Vector2 size)
        {
            spriteRenderer.size = size;
            boxCol.size = size;
        }

        private void UpdatePosition(Vector2 size)
        {
            var angle = Mathf.Atan2(size.y, size.x) * Mathf.Rad2Deg;

            transform.position = Vector3.Lerp(pointA.position, pointB.position, 0.5f);
            // The extra 90 degrees aligns local y with the line: A (0,5) and B (0,0) give atan2
            // 90, so the rotation is 180 and the size is (sizeX, 5).
            transform.rotation = Quaternion.Euler(0f, 0f, angle + 90f);
        }
    }
}
