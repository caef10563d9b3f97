/*
 * One-way platform behaviour. DisableCollision makes the platform ignore one collider and turns on
 * FixedUpdate. FixedUpdate first waits until that collider's bottom is below the platform's top.
 * It then waits until their bounds no longer overlap, restores collision and switches itself off.
 * A static event lets DisableAll and EnableAll set or clear ignoring for a collider on every
 * platform that ran Awake and is not destroyed.
 */
using System;

using UnityEngine;

namespace Eltato.SceneObjects
{
    public class Platform : MonoBehaviour
    {
        [SerializeField]
        protected Collider2D platformCollider;

        private Collider2D target;

        private bool targetCrossedCollider;

        private Bounds PlatformBounds => platformCollider.bounds;

        /// <summary>
        /// The empty default handler allows the event to be raised with no platforms alive.
        /// </summary>
        private static event Action<Collider2D, bool> OnIgnoreSet = (_, __) => { };

        private void Awake()
        {
            OnIgnoreSet += SetPlatformIgnore;

            // FixedUpdate stays off until a collider is being dropped through.
            enabled = false;
        }

        protected virtual void OnDestroy()
        {
            OnIgnoreSet -= SetPlatformIgnore;
        }

        public static void DisableAll(Collider2D ignored)
        {
            OnIgnoreSet(ignored, true);
        }
        
        public static void EnableAll(Collider2D ignored)
        {
            OnIgnoreSet(ignored, false);
        }
        
        public void DisableCollision(Collider2D otherCollider)
        {
            // A new call replaces any earlier target, and the earlier collider stays ignored.
            targetCrossedCollider = false;
            target = otherCollider;

            SetPlatformIgnore(otherCollider, true);

            enabled = true;
        }

        private void FixedUpdate()
        {
            if (targetCrossedCollider == false)
            {
                targetCrossedCollider = CheckTargetCrossed();
                
                return;
            }

            TryEnableCollision();
        }

        private bool CheckTargetCrossed()
        {
            var platformMaxY = PlatformBounds.max.y;

            // Bounds are axis-aligned world boxes, so this compares the target's lowest point with
            // the platform's highest.
            return target.bounds.min.y < platformMaxY;
        }

        private void TryEnableCollision()
        {
            if (target.bounds.Intersects(PlatformBounds) == false)
            {
                SetPlatformIgnore(target, false);

                enabled = false;
            }
        }

        private void SetPlatformIgnore(Collider2D ignored, bool enable)
        {
            Physics2D.IgnoreCollision(platformCollider, ignored, enable);
        }
    }
}
