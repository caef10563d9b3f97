// Stand-in for Unity's UnityEngine API, written for this project: the UI canvas and canvas groups
// hold their values; nothing is drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}
