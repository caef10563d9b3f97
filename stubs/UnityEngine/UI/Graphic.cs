// Stand-in for Unity's UnityEngine.UI API, written for this project: graphics (images, raw images)
// hold their colour, material, sprite, fill and texture on a RectTransform; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }
}
