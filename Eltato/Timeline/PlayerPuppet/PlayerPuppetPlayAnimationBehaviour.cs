/*
 * Drives the five animators of a bound PlayerPuppet to one named state. In edit mode it scrubs,
 * posing each animator every frame at the clip's current position. In play mode it calls Play once
 * and lets the animators run on their own.
 */
using System;
using Eltato.Player;
using Eltato.Shared.ExtensionMethods;
using UnityEngine;
using UnityEngine.Playables;

namespace Eltato.Timeline.PlayerPuppet
{
    [System.Serializable]
    public class PlayerPuppetPlayAnimationBehaviour : PlayableBehaviour
    {
        public String animationName;
        /// <summary>
        /// Set after the first play-mode frame so the state is started once rather than restarted
        /// on every frame.
        /// </summary>
        private bool animationStarted = false;
        
        public override void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
            if (playerData is Eltato.Player.PlayerPuppet puppet)
            {
                if (!Application.isPlaying)
                {
                    // Local clip time divided by the state's duration on the player animator; 0.5
                    // s into a 2 s state gives 0.25, and that value is reused for all five
                    // animators.
                    var normalizedTime = (float)playable.GetTime() / puppet.PuppetPlayerAnimator.GetClipDuration(animationName);
                    SetAnimationFrame(puppet.PuppetPlayerAnimator, animationName, normalizedTime);
                    SetAnimationFrame(puppet.PuppetPrimaryAnimator, animationName, normalizedTime);
                    SetAnimationFrame(puppet.PuppetSecondaryAnimator, animationName, normalizedTime);
                    SetAnimationFrame(puppet.PuppetBackAnimator, animationName, normalizedTime);
                    SetAnimationFrame(puppet.PuppetCapeAnimator, animationName, normalizedTime);
                }
                else
                {
                    if (!animationStarted)
                    {
                        puppet.PuppetPlayerAnimator.Play(animationName);
                        puppet.PuppetPrimaryAnimator.Play(animationName);
                        puppet.PuppetSecondaryAnimator.Play(animationName);
                        puppet.PuppetBackAnimator.Play(animationName);
                        puppet.PuppetCapeAnimator.Play(animationName);
                        animationStarted = true;
                    }
                }
            }
        }
        
        protected void SetAnimationFrame(Animator animator, string animationState, float normalizedTime)
        {
            if (animator == null)
            {
                return;
            }
            // Zero speed keeps the following Update from moving the animator past the chosen pose.
            animator.speed = 0f;
            animator.Play(animationState, 0,  normalizedTime);
            animator.Update(Time.deltaTime);
        }
    }
}
