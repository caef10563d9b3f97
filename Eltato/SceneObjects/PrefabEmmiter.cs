/*
 * Holds a prefab component and a wait time, defaulting to 2, for other code to use.
 */
using UnityEngine;

namespace Eltato.SceneObjects
{
    public class PrefabEmmiter : MonoBehaviour
    {
        public Component prefab;
        public float waitTime = 2f;
    }
}
