/*
 * Plays a uniformly random state name on enable, then lets AnimationVFX read the length of the
 * current state to time the pool return; the list needs at least one name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Eltato.Effects
{
    public class RandomAnimationVFX : AnimationVFX
    {
        [SerializeField] private List<string> randomAnimationNames;

        protected override void OnEnable()
        {
            var rngAnimation = randomAnimationNames[UnityEngine.Random.Range(0, randomAnimationNames.Count)];
            animator.Play(rngAnimation);
            base.OnEnable();
        }
    }
}
