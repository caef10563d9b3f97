/*
 * A hit box that flies: shot with a damage and a speed along its right axis, a velocity in its own
 * frame, or an explicit world velocity. It hands the damage to its hit box, damages what its
 * trigger touches and then impacts, which stops it and sends it back to its pool.
 */
using Eltato.BattleSystem;
using Eltato.ObjectPooling;
using UnityEngine;

namespace Eltato.Projectiles
{
    public class Projectile : HitBox
    {
        [Header("Projectile")]
        [SerializeField] protected Rigidbody2D rigidbody2d;

        public Rigidbody2D Rigidbody => rigidbody2d;

        public void Shoot(Damage damage, float speed)
        {
            ShootExplicitVelocity(damage, transform.right * speed);
        }

        /// <summary>
        /// The velocity is read in the projectile's own frame, so (10, 0) flies along its right axis.
        /// </summary>
        public void Shoot(Damage damage, Vector2 velocity)
        {
            ShootExplicitVelocity(damage, transform.TransformDirection(velocity));
        }

        public void ShootExplicitVelocity(Damage damage, Vector2 velocity)
        {
            SetDamage(damage);
            rigidbody2d.velocity = velocity;
        }

        public void SetGravityScale(float gravityScale)
        {
            rigidbody2d.gravityScale = gravityScale;
        }

        protected override void OnTriggerEnter2D(Collider2D collision)
        {
            base.OnTriggerEnter2D(collision);
            Impact();
        }

        public virtual void Impact()
        {
            rigidbody2d.velocity = Vector2.zero;
            this.ReturnToPool();
        }
    }
}
