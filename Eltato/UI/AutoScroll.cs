/*
 * Scroll view that keeps the selected item of its content in sight: an item reaching past the top
 * or the bottom of the view moves the content just enough to show the whole item.
 */
using UnityEngine;
using UnityEngine.UI;
using Eltato.Shared.ExtensionMethods;

namespace Eltato.UI
{
    public class AutoScroll : MonoBehaviour
    {
        [SerializeField] private ScrollRect scrollRect = null;

        /// <summary>
        /// The scrolled parent of the list's items.
        /// </summary>
        public RectTransform Content => scrollRect.content;

        public void SelectItem(RectTransform item)
        {
            // Corner 0 is the bottom left and corner 1 the top left, in world space.
            Vector3[] view = ((RectTransform)scrollRect.transform).GetWorldCorners();
            Vector3[] itemCorners = item.GetWorldCorners();

            float aboveTop = itemCorners[1].y - view[1].y;
            float belowBottom = view[0].y - itemCorners[0].y;

            if (aboveTop > 0)
                Content.position += Vector3.down * aboveTop;
            else if (belowBottom > 0)
                Content.position += Vector3.up * belowBottom;
        }
    }
}
