/*
 * Extends ParticleVFX so that restarting with a duration also stops, retimes and replays every
 * extra particle system in the list, keeping them in step with the main one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Eltato.Effects
{
    public class MultipleParticlesVFX : ParticleVFX
    {
        [SerializeField] private List<ParticleSystem> extraParticles;

        public override void SetupParticles(float duration)
        {
            base.SetupParticles(duration);
            foreach (var particle in extraParticles)
            {
                particle.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
                var main = particle.main;
                main.duration = duration;
                particle.Play();
            }
        }
    }
}
