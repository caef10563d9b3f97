/*
 * Pooled particle effect: callers may recolor it and restart it with a new duration, and it
 * returns to its pool when the system reports that it has stopped.
 */
using Eltato.ObjectPooling;
using UnityEngine;

namespace Eltato.Effects
{
    public class ParticleVFX : MonoBehaviour
    {
        [SerializeField] protected ParticleSystem particles;
        
        protected void Reset()
        {
            TryGetComponent(out particles);
        }

        public void SetColor(Gradient color)
        {
            var colorOverTime = particles.main;
            colorOverTime.startColor = new ParticleSystem.MinMaxGradient(color);
        }

        public virtual void SetupParticles(float duration)
        {
            // Unity only accepts a duration change on a stopped system, hence the order stop, set,
            // play.
            particles.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
            var main = particles.main;
            main.duration = duration;
            particles.Play();
        }

        /// <summary>
        /// Unity sends this message only when the system's stop action is set to Callback.
        /// </summary>
        private void OnParticleSystemStopped()
        {
            ObjectPool.ReturnToPool(this);
        }
    }
}
