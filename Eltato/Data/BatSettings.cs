/*
 * Bat tuning asset adding a movement speed and an eye blink delay to the shared enemy data.
 */
using UnityEngine;

namespace Eltato.Data {
    [CreateAssetMenu (menuName = "Scriptable Objects/Settings Areas/Cave/Bat", fileName = "Bat")]
    public class BatSettings : EnemyData {
        public float Speed = 2f;
        public float EyeBlinkDelay = 3f;
    }
}
