/*
 * Orbits the object around a pivot at a set radius, one full turn every rotationDuration seconds,
 * and follows the pivot as it moves.
 */
using Eltato.Shared.ExtensionMethods;
using Eltato.Shared.Utils;
using UnityEngine;

namespace Eltato.Effects
{
    public class RotateAroundPivot : MonoBehaviour
    {
        private float rotationDuration;
        private float radius;
        private float transition;
        private Transform pivot;

        private const float TwoPI = 6.28318548f;

        public void SetPivot(Transform pivot, float radius, float rotationDuration, bool active = true)
        {
            this.rotationDuration = rotationDuration;
            this.radius = radius;
            this.pivot = pivot;
            // The starting phase is the MathUtils.TargetAngle360 result, remapped from 0–360
            // degrees to 0–1 turns.
            transition = MathUtils.TargetAngle360(pivot.position, transform.position).Remap(0, 360, 0, 1);
            enabled = active;
        }

        private void Update()
        {
            transition += Time.deltaTime / rotationDuration;
            // transition counts turns and TwoPI converts them to radians: at 0.25 turns with
            // radius 1.5, the offset from the pivot is (0, 1.5).
            var x = Mathf.Cos(transition * TwoPI) * radius;
            var y = Mathf.Sin(transition * TwoPI) * radius;
            transform.position = new Vector3(x, y) + pivot.position;
        }
    }
}
