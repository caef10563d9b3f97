/*
 * A projectile aimed at a target: each physics step its velocity turns toward the target by at
 * most maxAngleRotation degrees per second, keeping its speed. startLooking turns it to face the
 * target at setup.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Projectiles
{
    public class DirectedProjectile : Projectile
    {
        private Transform target;
        private float maxAngleRotation;

        public void Setup(Transform target, DamageData damage, float maxAngleRotation, bool startLooking)
        {
            this.target = target;
            this.maxAngleRotation = maxAngleRotation;
            SetDamage(damage);
            if (startLooking)
                transform.right = ((Vector2)(target.position - transform.position)).normalized;
        }

        private void FixedUpdate()
        {
            if (!target) return;
            var velocity = rigidbody2d.velocity;
            if (velocity == Vector2.zero) return;

            var toTarget = (Vector2)(target.position - transform.position);
            var angle = Vector2.SignedAngle(velocity, toTarget);
            var maxStep = maxAngleRotation * Time.fixedDeltaTime;
            var step = Mathf.Clamp(angle, -maxStep, maxStep);
            var turned = (Vector2)(Quaternion.Euler(0f, 0f, step) * velocity);
            rigidbody2d.velocity = turned;
            transform.right = turned.normalized;
        }
    }
}
