using Eltato.Audio;

using UnityEngine;

namespace Eltato.SceneObjects
{
    public class Lever : MonoBehaviour
    {
        /// <summary>
        /// Flags only; the code shown does not read them.
        /// </summary>
        public bool saveState;
        public bool pressOnly;
    }
}
