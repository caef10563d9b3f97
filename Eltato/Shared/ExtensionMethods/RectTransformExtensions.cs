/*
 * Sizes and corners of UI rectangles, on the canvas and in the world.
 */
using UnityEngine;

namespace Eltato.Shared.ExtensionMethods
{
    public static class RectTransformExtensions
    {
        /// <summary>
        /// The rectangle's size in world units, its own and its parents' scales applied.
        /// </summary>
        public static Vector2 GetRealSize(this RectTransform rectTransform)
        {
            return Vector2.Scale(rectTransform.rect.size, rectTransform.lossyScale);
        }

        /// <summary>
        /// The four world corners: bottom left, top left, top right, bottom right.
        /// </summary>
        public static Vector3[] GetWorldCorners(this RectTransform rectTransform)
        {
            var corners = new Vector3[4];
            rectTransform.GetWorldCorners(corners);
            return corners;
        }

        /// <summary>
        /// Sets the rectangle's size in canvas units.
        /// </summary>
        public static void SetCanvasSize(this RectTransform rectTransform, Vector2 size)
        {
            rectTransform.sizeDelta = size;
        }

        /// <summary>
        /// Sets the rectangle's size so that, scaled, it measures the given world size.
        /// </summary>
        public static void SetWorldSize(this RectTransform rectTransform, Vector2 size)
        {
            Vector3 scale = rectTransform.lossyScale;
            rectTransform.sizeDelta = new Vector2(size.x / scale.x, size.y / scale.y);
        }
    }
}
