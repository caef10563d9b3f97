/*
 * A projectile that moves at a set speed along a direction it turns toward its target at
 * rotationSpeed degrees per second. flipDirection starts it along its left axis instead of its
 * right; flipRotation turns it the other way round; rotateTransform makes the object face where it
 * flies.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Projectiles
{
    public class FollowWithRotationProjectile : Projectile
    {
        private Transform target;
        private float speed;
        private float rotationSpeed;
        private bool flipRotation;
        private bool rotateTransform;
        private Vector2 direction;

        public void Init(Transform target, float speed, float rotationSpeed, DamageData damage,
            bool flipDirection, bool flipRotation, bool rotateTransform)
        {
            this.target = target;
            this.speed = speed;
            this.rotationSpeed = rotationSpeed;
            this.flipRotation = flipRotation;
            this.rotateTransform = rotateTransform;
            SetDamage(damage);
            direction = flipDirection ? -transform.right : transform.right;
            rigidbody2d.velocity = direction * speed;
        }

        private void FixedUpdate()
        {
            if (!target) return;
            var toTarget = (Vector2)(target.position - transform.position);
            var angle = Vector2.SignedAngle(direction, toTarget);
            var maxStep = rotationSpeed * Time.fixedDeltaTime;
            var step = Mathf.Clamp(angle, -maxStep, maxStep) * (flipRotation ? -1 : 1);
            direction = ((Vector2)(Quaternion.Euler(0f, 0f, step) * direction)).normalized;
            rigidbody2d.velocity = direction * speed;
            if (rotateTransform) transform.right = direction;
        }
    }
}
