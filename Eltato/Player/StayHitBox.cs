/*
 * A hitbox that damages a collider on first contact and again at a fixed interval while the
 * collider stays inside. The trigger callbacks add or flag entries. FixedUpdate advances each
 * collider's timer, repeats the damage and drops entries that have left, and disabling forgets all
 * of them.
 */
using System.Collections.Generic;
using System.Linq;
using Eltato.BattleSystem;
using Eltato.Data;
using UnityEngine;

namespace Eltato.Player
{
    public class StayHitBox : HitBox
    {
        /// <summary>
        /// Null until SetDamageFrequency is called; until then the interval from the game settings
        /// is used.
        /// </summary>
        private float? stayDamageFrequency;
        
        private float StayDamageFrequency => stayDamageFrequency ?? GameSettings.General.StayDamageFrequency;
        private readonly List<StayCollider> colliders = new();

        private class StayCollider
        {
            public StayCollider(Collider2D collider) => Collider = collider;

            public Collider2D Collider { get; }
            public bool stay = true;
            public float timer;
        }

        protected virtual void OnDisable()
        {
            colliders.Clear();
        }

        protected override void OnTriggerEnter2D(Collider2D collider)
        {
            var stayCollider = colliders.FirstOrDefault(c => c.Collider == collider);
            if (stayCollider == null)
            {
                stayCollider = new StayCollider(collider);
                colliders.Add(stayCollider);
                ApplyDamage(collider);
                return;
            }
            
            // A still-tracked collider that left and came back only resumes its timer; it is not
            // damaged again at once.
            stayCollider.stay = true;
        }

        protected virtual void OnTriggerExit2D(Collider2D collider)
        {
            var stayCollider = colliders.FirstOrDefault(c => c.Collider == collider);
            if (stayCollider != null)
                stayCollider.stay = false;
        }
        
        protected virtual void FixedUpdate()
        {
            var delta = Time.fixedDeltaTime;
            foreach (var p in colliders.ToList())
            {
                p.timer += delta;
                // Leftover time carries over after the interval is subtracted. An entry that has
                // left is removed only once its timer reaches the interval, and iterating over the
                // copy lets it be removed mid-loop.
                if (p.timer >= StayDamageFrequency)
                {
                    if (p.stay)
                    {
                        p.timer -= StayDamageFrequency;
                        ApplyDamage(p.Collider);
                    }
                    else
                        colliders.Remove(p);
                }
            }
        }

        public void SetDamageFrequency(float damageFrequency)
        {
            stayDamageFrequency = damageFrequency;
        }
    }
}
