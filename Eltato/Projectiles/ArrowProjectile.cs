/*
 * An arrow: spawned on the bow (parented to it) and kept still until PrepareToShoot frees it. On a
 * contact it deals its damage; with force impact on collision it then impacts at once, otherwise it
 * sticks where it hit at a random tilt and returns to its pool after a while.
 */
using System.Collections;
using Eltato.ObjectPooling;
using Eltato.Shared.ExtensionMethods;
using UnityEngine;

namespace Eltato.Projectiles
{
    public class ArrowProjectile : Projectile
    {
        private Vector2 stuckRotationRange;
        private float timeToDispawn;
        private float gravityScale;
        private bool forceImpactOnCollision;
        private bool shot;

        public void Init(Vector2 stuckRotationRange, float timeToDispawn, float gravityScale)
        {
            this.stuckRotationRange = stuckRotationRange;
            this.timeToDispawn = timeToDispawn;
            this.gravityScale = gravityScale;
            forceImpactOnCollision = false;
            shot = false;
            rigidbody2d.simulated = false;
            rigidbody2d.velocity = Vector2.zero;
        }

        public void SetForceImpactOnCollision(bool forceImpact)
        {
            forceImpactOnCollision = forceImpact;
        }

        public void PrepareToShoot()
        {
            transform.SetParent(null, true);
            rigidbody2d.simulated = true;
            SetGravityScale(gravityScale);
            shot = true;
        }

        protected override void OnTriggerEnter2D(Collider2D collision)
        {
            if (!shot) return;
            ApplyDamage(collision);
            if (forceImpactOnCollision) Impact();
            else Stick();
        }

        private void Stick()
        {
            shot = false;
            rigidbody2d.velocity = Vector2.zero;
            rigidbody2d.simulated = false;
            transform.Rotate(0f, 0f, stuckRotationRange.RandomRange());
            StartCoroutine(Dispawn());
        }

        private IEnumerator Dispawn()
        {
            yield return new WaitForSeconds(timeToDispawn);
            this.ReturnToPool();
        }
    }
}
