/*
 * Gives each instance one randomly chosen override controller from the list; Awake runs once per
 * object, so a pooled instance keeps the same pick on reuse.
 */
using System.Collections.Generic;
using Eltato.Shared.ExtensionMethods;
using UnityEngine;

namespace Eltato.Effects
{
    public class AnimatorRandomizer : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        [SerializeField] private List<AnimatorOverrideController> animators;

        private void Awake()
        {
            animator.runtimeAnimatorController = animators.GetRandom();
        }
    }
}
