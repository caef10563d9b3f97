using System.Collections;
using System.Linq;
using UnityEngine;

namespace Eltato.Shared.ExtensionMethods
{
    public static class AnimatorExtensions
    {
        /// <summary>
        /// True while the base layer's current state is the named one.
        /// </summary>
        public static bool IsPlaying(this Animator animator, string stateName)
            => animator.GetCurrentAnimatorStateInfo(0).IsName(stateName);

        /// <summary>
        /// Plays the state from its start when the base layer has it; an animator without that
        /// state is left as it is.
        /// </summary>
        public static void TryPlay(this Animator animator, string stateName)
        {
            if (animator.HasState(0, Animator.StringToHash(stateName)))
                animator.Play(stateName, 0, 0);
        }

        /// <summary>
        /// Sets the float only on an animator that has the parameter.
        /// </summary>
        public static void TrySetFloat(this Animator animator, string name, float value)
        {
            if (animator.parameters.Any(parameter => parameter.name == name))
                animator.SetFloat(name, value);
        }

        /// <summary>
        /// Plays the state; yielded from a coroutine, it resumes once the clip of the same name has
        /// run its length.
        /// </summary>
        public static IEnumerator PlayCoroutine(this Animator animator, string stateName, int layer = 0)
        {
            animator.Play(stateName, layer);
            yield return new WaitForSeconds(animator.GetClipDuration(stateName));
        }

        /// <summary>
        /// Length in seconds of the controller's clip of that name; 0 when it has no such clip.
        /// </summary>
        public static float GetClipDuration(this Animator animator, string clipName)
        {
            foreach (AnimationClip clip in animator.runtimeAnimatorController.animationClips)
            {
                if (clip.name == clipName) return clip.length;
            }
            return 0f;
        }
    }
}
