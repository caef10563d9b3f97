// Stand-in for Unity's UnityEngine.UI API, written for this project: the scroll view and layout
// groups hold their values; nothing is laid out, so a rebuild has nothing to do.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class LayoutGroup : UIBehaviour { }

    public class VerticalLayoutGroup : LayoutGroup { }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
