/*
 * Resets world rotation every frame, so the object stays upright whatever its parent does.
 */
using UnityEngine;

namespace Eltato.Effects
{
    public class QuaternionIdentity : MonoBehaviour
    {
        private void Update()
        {
            transform.rotation = Quaternion.identity;
        }
    }
}
