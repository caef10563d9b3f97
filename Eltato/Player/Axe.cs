/*
 * A projectile that damages each collider on first touch and then again at the settings interval
 * while that collider stays inside. The trigger callbacks add or flag entries in the shared
 * tracked list. FixedUpdate advances each entry's timer, deals the repeat damage and drops entries
 * that have left. Disabling the axe forgets every entry.
 */
using System.Collections.Generic;
using System.Linq;
using Eltato.Data;
using Eltato.Projectiles;
using UnityEngine;

namespace Eltato.Player
{
    public class Axe : Projectile
    {
        protected readonly List<StayCollider> colliders = new();

        private static float StayDamageFrequency => GameSettings.General.StayDamageFrequency;
        
        protected class StayCollider
        {
            public StayCollider(Collider2D collider) => Collider = collider;

            public Collider2D Collider { get; }
            public bool stay = true;
            public float timer;
        }

        private void OnDisable()
        {
            colliders.Clear();
        }
        
        protected override void OnTriggerEnter2D(Collider2D collider)
        {
            // A collider not yet tracked takes damage at once. A collider still tracked, even
            // after it left, only gets its stay flag back, so re-entering before its entry is
            // dropped gives no extra hit.
            if (colliders.All(c => c.Collider != collider))
            {
                var stayCollider = new StayCollider(collider);
                colliders.Add(stayCollider);
                ApplyDamage(collider);
            }
            else
                colliders.First(c => c.Collider == collider).stay = true;
        }

        protected void OnTriggerExit2D(Collider2D collider)
        {
            var stayCollider = colliders.FirstOrDefault(c => c.Collider == collider);
            if (stayCollider != null)
                stayCollider.stay = false;
        }
        
        private void FixedUpdate()
        {
            var delta = Time.fixedDeltaTime;
            // Iterates over a copy so entries can be removed mid-loop. Subtracting the interval
            // keeps the leftover time: with an interval of 0.5 and a step of 0.02, damage repeats
            // about every 25 steps.
            foreach (var collector in colliders.ToList())
            {
                collector.timer += delta;
                if (collector.timer >= StayDamageFrequency)
                {
                    if (collector.stay)
                    {
                        collector.timer -= StayDamageFrequency;
                        ApplyDamage(collector.Collider);
                    }
                    else
                        colliders.Remove(collector);
                
                }
            }
        }
    }
}
