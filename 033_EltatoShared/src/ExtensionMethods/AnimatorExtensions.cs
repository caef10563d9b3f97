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
    }
}
