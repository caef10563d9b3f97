/*
 * A stay-damage beam that plays Dissipate on its start and middle animators once the duration
 * given to Init has elapsed.
 */
using UnityEngine;

namespace Eltato.Player
{
    public class UltimateBeamComponent : StayHitBox
    {
        [SerializeField] private Animator startAnimator;
        [SerializeField] private Animator middleAnimator;
        
        private float startTime;
        private float duration;
        private bool ending;
        
        private const string Dissipate = "Dissipate";
        
        /// <summary>
        /// Must be called for each use, because it resets the ending flag. Without a call, the zero
        /// defaults trigger the dissipation on the first Update.
        /// </summary>
        public void Init(float duration)
        {
            startTime = Time.time;
            this.duration = duration;
            ending = false;
        }
        
        private void Update()
        {
            if (!ending && Time.time - startTime >= duration)
            {
                startAnimator.Play(Dissipate);
                middleAnimator.Play(Dissipate);
                ending = true;
            }
        }
    }
}
