using UnityEngine.Playables;

namespace Eltato.Shared.ExtensionMethods
{
    public static class PlayableExtensions
    {
        /// <summary>
        /// The first input with a weight above 0, the clip playing now; -1 when no clip plays.
        /// </summary>
        public static int GetCurrentInputIndex(this Playable playable)
        {
            int count = playable.GetInputCount();
            for (int i = 0; i < count; i++)
            {
                if (playable.GetInputWeight(i) > 0f)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// True when the playable runs a T behaviour, or one derived from it.
        /// </summary>
        public static bool IsType<T>(this Playable playable) where T : PlayableBehaviour, new()
            => typeof(T).IsAssignableFrom(playable.GetPlayableType());

        /// <summary>
        /// The T behaviour of an input taken from a mixer; the input must be of that type.
        /// </summary>
        public static T GetBehaviourByInput<T>(this Playable input) where T : PlayableBehaviour, new()
            => ((ScriptPlayable<T>)input).GetBehaviour();

        /// <summary>
        /// True when any input of the mixer runs a T behaviour.
        /// </summary>
        public static bool HasInputOfType<T>(this Playable playable) where T : PlayableBehaviour, new()
        {
            int count = playable.GetInputCount();
            for (int i = 0; i < count; i++)
            {
                if (playable.GetInput(i).IsType<T>())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gives the playable's behaviour when it is a T; false (and null) otherwise.
        /// </summary>
        public static bool TryGetBehaviour<T>(this Playable playable, out T behaviour) where T : PlayableBehaviour, new()
        {
            behaviour = playable.IsType<T>() ? playable.GetBehaviourByInput<T>() : null;
            return behaviour != null;
        }
    }
}
