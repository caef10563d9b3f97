using UnityEngine;
using UnityEngine.UI;

namespace Eltato.Shared.ExtensionMethods
{
    public static class LayoutGroupExtensions
    {
        /// <summary>
        /// Lays the group's children out at once, after some were shown or hidden.
        /// </summary>
        public static void RebuildLayout(this LayoutGroup layoutGroup)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)layoutGroup.transform);
        }
    }
}
