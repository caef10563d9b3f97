/*
 * A projectile that flies straight at its target at a set speed for a set time, then keeps its last
 * velocity.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Projectiles
{
    public class FollowingProjectile : Projectile
    {
        private Transform target;
        private float speed;
        private float duration;
        private float time;

        public void SetupFollowTarget(Transform target, DamageData damage, float speed, float duration)
        {
            this.target = target;
            this.speed = speed;
            this.duration = duration;
            time = 0;
            SetDamage(damage);
        }

        private void FixedUpdate()
        {
            if (!target || time >= duration) return;
            time += Time.fixedDeltaTime;
            var direction = ((Vector2)(target.position - transform.position)).normalized;
            rigidbody2d.velocity = direction * speed;
        }
    }
}
