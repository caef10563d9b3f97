/*
 * Holds rotation settings for other code: an angle up to 360, target and return velocities up to
 * 500, and a delay up to 2 that defaults to 0.8.
 */
using Eltato.BattleSystem;

using UnityEngine;

namespace Eltato.SceneObjects
{
    public class RotateReceiver : MonoBehaviour
    {
        [Range(0, 360)]
        public float angleToRotate;

        [Range(0, 500)]
        public float targetVelocity;

        [Range(0, 500)]
        public float returnVelocity;

        [Range(0, 2)]
        public float delay = 0.8f;
    }
}
