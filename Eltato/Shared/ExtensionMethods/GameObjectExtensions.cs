/*
 * Layer checks on objects and their components.
 */
using UnityEngine;

namespace Eltato.Shared.ExtensionMethods
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// Whether the object's layer is one of the mask's layers: layer 3 is in a mask of 8.
        /// </summary>
        public static bool CompareLayer(this GameObject gameObject, LayerMask layerMask)
        {
            return (layerMask.value & (1 << gameObject.layer)) != 0;
        }

        public static bool CompareLayer(this Component component, LayerMask layerMask)
        {
            return component.gameObject.CompareLayer(layerMask);
        }
    }
}
