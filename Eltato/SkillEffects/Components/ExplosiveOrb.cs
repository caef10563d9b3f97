/*
 * A pooled hit box that explodes, spawning an impact effect and returning to the pool. It explodes
 * either when its timer, advanced each physics step, reaches Setup's duration, or immediately
 * after the base hit box handles something entering its trigger.
 */
using Eltato.BattleSystem;
using Eltato.Effects;
using Eltato.ObjectPooling;
using Eltato.Shared;
using UnityEngine;

namespace Eltato.SkillEffects.Components
{
    public class ExplosiveOrb : HitBox
    {
        private readonly Timer timer = new Timer();
        [SerializeField] private AnimationVFX impactFX;
        
        public void Setup(Damage damage, float duration)
        {
            SetDamage(damage);
            timer.Set(duration);
            timer.OnCompleted += Explode;
        }

        protected override void OnTriggerEnter2D(Collider2D collision)
        {
            base.OnTriggerEnter2D(collision);
            Explode();
        }

        private void FixedUpdate()
        {
            timer.FixedTick();
        }

        private void Explode()
        {
            // Unsubscribes before returning to the pool, so the next Setup on a reused orb does
            // not leave two Explode handlers.
            timer.OnCompleted -= Explode;
            impactFX.SpawnPooledObject(transform.position);
            this.ReturnToPool();
        }

        private void OnDisable()
        {
            timer.OnCompleted -= Explode;
        }
    }
}
