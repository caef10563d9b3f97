/*
 * Eloria corruption tuning asset holding only a radius distance and a rotation duration, both
 * defaulting to 2.
 */
using UnityEngine;

namespace Eltato.Data {
    [CreateAssetMenu (menuName = "Scriptable Objects/Settings Areas/Cathedral/Eloria Corruption", fileName = "EloriaCorruption")]
    public class EloriaCorruptionSettings : EnemyData {
        public float RadiusDistance = 2;
        public float RotationDuration = 2;
    }
}
