using UnityEngine;
using UnityEngine.Playables;

namespace Eltato.Timeline.InputWeight
{
    /// <summary>
    /// A custom behaviour that gives the sum of the weights of all active clips to a float variable.
    /// </summary>
    [System.Serializable]
    public class InputWeightBehaviour : PlayableBehaviour
    {
        private FloatVariable floatVariable = default;


        public override void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
            // Frames with no bound FloatVariable leave the stored value and the cached reference
            // untouched.
            if (playerData is FloatVariable variable == false)
                return;

            // Cached so OnBehaviourPause, which gets no player data, can reset the same asset.
            floatVariable = variable;
            float sum = GetWeightSum(playable);
            floatVariable.Value = sum;
        }


        /// <summary>
        /// Timeline will pause the delivery of events to a PlayableBehaviour if its clip is not being evaluated. This is normally called when the scrubbing position moves away from the clip's extent.
        /// </summary>
        public override void OnBehaviourPause(Playable playable, FrameData info)
        {
            // Stays null until a bound frame has been processed, so pausing before that writes
            // nothing; otherwise -1 marks "outside the clips".
            if (floatVariable != null)
                floatVariable.Value = -1;
        }


        /// <summary>
        /// Example: two clips crossfading at 0.3 and 0.7 give 1.0; with no inputs the sum is 0.
        /// </summary>
        private static float GetWeightSum(Playable playable)
        {
            int count = playable.GetInputCount();
            float sum = 0;

            for (int i = 0; i < count; i++)
            {
                float weight = playable.GetInputWeight(i);
                sum += weight;
            }

            return sum;
        }
    }
}
