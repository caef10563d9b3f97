/*
 * A stay-damage hitbox that plays a random listed animator state on enable, and plays another
 * whenever the layer-0 state has played through once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Eltato.Player
{
    public class SkyCutterHitBox : StayHitBox
    {
        [SerializeField]
        private Animator animator;
        
        [SerializeField]
        private List<string> states;
        
        
        private void OnEnable()
        {
            PlayRandomAnimation();
        }

        private void Update()
        {
            var state = animator.GetCurrentAnimatorStateInfo(0);
            if (state.normalizedTime >= 1)
            {
                PlayRandomAnimation();
            }
        }

        private void PlayRandomAnimation()
        {
            // Integer Random.Range excludes its maximum, so every index is in range. The list must
            // not be empty.
            var state = states[Random.Range(0, states.Count)];
            animator.Play(state, 0, 0f);
        }
    }
}
