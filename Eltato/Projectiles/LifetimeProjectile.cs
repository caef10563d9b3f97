/*
 * A projectile that impacts by itself once its lifetime has run out, counted in physics steps from
 * the last setup.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Projectiles
{
    public class LifetimeProjectile : Projectile
    {
        private float lifetime = float.PositiveInfinity;
        private float time;

        public void SetupLifetimeProjectile(float duration)
        {
            lifetime = duration;
            time = 0;
        }

        public void SetupLifetimeProjectile(float duration, DamageData damage)
        {
            SetupLifetimeProjectile(duration);
            SetDamage(damage);
        }

        protected virtual void FixedUpdate()
        {
            time += Time.fixedDeltaTime;
            if (time >= lifetime) Impact();
        }

        public override void Impact()
        {
            // Back to no limit, so a pooled instance waits for its next setup.
            lifetime = float.PositiveInfinity;
            base.Impact();
        }
    }
}
