// Stand-in for Unity's UnityEngine API, written for this project: the transform of a UI object,
// holding the size of its rectangle around its centre; nothing is laid out.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Rect rect => new Rect(-0.5f * sizeDelta, sizeDelta);

        /// <summary>Bottom left, top left, top right, bottom right, in world space.</summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin));
            fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
            fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax));
            fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
        }

        internal void CopyRect(RectTransform original) => sizeDelta = original.sizeDelta;
    }
}
