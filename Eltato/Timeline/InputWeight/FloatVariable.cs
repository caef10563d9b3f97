/*
 * Holds one serialized float in an asset that can be read through Value or by implicit conversion
 * to float.
 */
using UnityEngine;

namespace Eltato.Timeline.InputWeight
{
    /// <summary>
    /// Scriptable Object that stores a float value.
    /// </summary>
    [CreateAssetMenu(fileName = "NewFloatVariable", menuName = "Scriptable Objects/Timeline/Float Variable")]
    public class FloatVariable : ScriptableObject
    {
        [SerializeField]
        private float value = default;


        public float Value
        {
            get => value;
            set => this.value = value;
        }


        /// <summary>
        /// Starts with an empty handler, so the event is non-null even when nothing has subscribed.
        /// </summary>
        public event System.Action<float> OnValueChanged = delegate { };


        /// <summary>
        /// The variable must not be null, because the conversion reads its field directly.
        /// </summary>
        public static implicit operator float(FloatVariable variable) => variable.value;
    }
}
