/*
 * Shows a Vector2 range (minimum in x, maximum in y) as a two-handle slider between the given
 * limits in the inspector.
 */
using System;
using UnityEngine;

namespace Eltato
{
    [AttributeUsage(AttributeTargets.Field)]
    public class VectorSliderAttribute : PropertyAttribute
    {
        public float Min { get; }
        public float Max { get; }

        public VectorSliderAttribute(float min, float max)
        {
            Min = min;
            Max = max;
        }
    }
}
