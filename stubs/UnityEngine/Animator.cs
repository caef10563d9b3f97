// Stand-in for Unity's UnityEngine API, written for this project: an animator stores its controller,
// its parameters and the state asked for, and advances the state's time; nothing is animated.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        /// <summary>The clips the controller plays; the host gives them, as the controller asset would.</summary>
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimatorOverrideController : RuntimeAnimatorController { }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
    }

    public struct AnimatorStateInfo
    {
        public int shortNameHash { get; internal set; }
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => name != null && shortNameHash == name.GetHashCode();
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, float> stateLengths = new Dictionary<string, float>();
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private string currentState;
        private float stateTime;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;

        /// <summary>The state asked for last, as the host sees it.</summary>
        public string CurrentState => currentState;

        /// <summary>Another state plays from its start; the state playing goes on.</summary>
        public void Play(string stateName)
        {
            if (stateName != currentState) Play(stateName, 0);
        }

        public void Play(string stateName, int layer, float normalizedTime = 0f)
        {
            currentState = stateName;
            stateTime = normalizedTime * GetCurrentAnimatorStateInfo(layer).length;
        }

        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) => Play(stateName, 0);

        /// <summary>Advances the current state by the time given at the animator's speed; the engine calls it each frame.</summary>
        public void Update(float deltaTime) => stateTime += deltaTime * speed;

        public static int StringToHash(string name) => name.GetHashCode();

        /// <summary>The controller's states are those the host gave a length.</summary>
        public bool HasState(int layerIndex, int stateID) => stateLengths.Keys.Any(state => StringToHash(state) == stateID);

        /// <summary>The controller's parameters are those that were set, the host's defaults among them.</summary>
        public AnimatorControllerParameter[] parameters => floats.Keys.Select(name => new AnimatorControllerParameter { name = name }).ToArray();

        /// <summary>A float parameter keeps what was set; one never set reads 0, as in Unity.</summary>
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0f;
        public void SetFloat(string name, float value) => floats[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public void SetBool(string name, bool value) => bools[name] = value;

        /// <summary>The host gives a state its clip length, as the controller asset would.</summary>
        public void SetStateLength(string stateName, float length) => stateLengths[stateName] = length;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float length = currentState != null && stateLengths.TryGetValue(currentState, out float l) ? l : 0f;
            return new AnimatorStateInfo
            {
                shortNameHash = currentState?.GetHashCode() ?? 0, length = length,
                normalizedTime = length > 0f ? stateTime / length : 0f
            };
        }
    }
}
