/*
 * Moves a lightning projectile from target to target and damages each one it reaches. Init stores
 * the settings, sizes the trigger circle to the search radius and starts a coroutine. That
 * coroutine retries the target search for up to MaxWaitFrames frames; if nothing qualifies, the
 * arrow returns to the pool without ever being shown. Once a target is found, FixedUpdate moves
 * toward it, deals damage on arrival, spawns an explosion, spends one hop and picks the next
 * target. OnDisable clears the list and the initialized flag so a pooled instance starts fresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Eltato.BattleSystem;
using Eltato.ObjectPooling;
using Eltato.Shared.ExtensionMethods;
using UnityEngine;

namespace Eltato.SkillEffects.Components
{
    public class ChainLightingArrow : MonoBehaviour
    {
        [SerializeField] private Transform lightingExplosionPrefab;
        [SerializeField] private SpriteRenderer spriteRenderer;
        [SerializeField] private CircleCollider2D circleCollider2D;
        
        /// <summary>
        /// Damageables whose rigidbodies are currently inside the search circle. The trigger
        /// callbacks keep this list up to date without duplicates.
        /// </summary>
        private readonly List<IDamageable> targetsInside = new List<IDamageable>();
        private Func<Damage> damageGetter;
        private IDamageable currentTarget;
        private IDamageable lastTarget;
        private float speed;
        /// <summary>
        /// Remaining hits. Each arrival subtracts one, and the arrow returns to the pool at zero or
        /// below, so a value of 5 allows at most five hits.
        /// </summary>
        private float hopCount;
        private bool initialized;
        
        /// <summary>
        /// Number of frames TriggerDelay keeps searching before it gives up and returns the arrow
        /// to the pool.
        /// </summary>
        private const int MaxWaitFrames = 15;
        private const float Threshold = 0.01f;

        private void Awake()
        {
            spriteRenderer.enabled = false;
        }
        
        private void OnDisable()
        {
            targetsInside.Clear();
            spriteRenderer.enabled = false;
            initialized = false;
        }

        public void Init(Func<Damage> damageGetter, IHittable firstHitTransform, float hopCount, float searchRadius, float speed)
        {
            this.speed = speed;
            this.damageGetter = damageGetter;
            this.hopCount = hopCount;
            lastTarget = null;
            // The first receiver is stored as currentTarget only so the first search skips it. The
            // arrow does not fly to it first.
            currentTarget = firstHitTransform as IDamageable;
            circleCollider2D.radius = searchRadius;
            StartCoroutine(TriggerDelay());
        }
        
        private IEnumerator TriggerDelay()
        {
            initialized = false;
            // targetsInside is filled by physics trigger callbacks and can be empty right after
            // Init, so the search is retried once per frame.
            for (int i = 0; i < MaxWaitFrames; i++)
            {
                initialized = FindNewTarget();
                if (initialized)
                {
                    spriteRenderer.enabled = true;
                    yield break;
                }
                yield return null;
            }
            this.ReturnToPool();
        }

        public void FixedUpdate()
        {
            if (!initialized)
            {
                return;
            }
            if (currentTarget == null)
            {
                this.ReturnToPool();
                return;
            }
            
            // Moves at most speed × fixedDeltaTime per physics step; for example, speed 12 with
            // 0.02 s steps covers 0.24 units. The arrow's right axis is turned to face the target.
            transform.position = Vector3.MoveTowards(transform.position, currentTarget.Center.position, speed * Time.fixedDeltaTime);
            transform.right = (currentTarget.Center.position - transform.position).normalized;
            
            // Arrival counts once the remaining 2D distance is below Threshold. MoveTowards lands
            // exactly on the target once it is within one step.
            if (Vector2.Distance(transform.position, currentTarget.Center.position) < Threshold)
            {
                Damage damage = damageGetter.Invoke();
                // Records the arrow's own transform and position as hit-box info on the damage
                // before applying it.
                damage.AddHitBoxInfo(transform, transform.position);
                currentTarget.TakeDamage(damage);
                lightingExplosionPrefab.SpawnPooledObject(currentTarget.Center.position);

                hopCount--;
                // Short-circuit evaluation means no new search runs once the hops are used up.
                if (hopCount <= 0 || FindNewTarget() == false)
                {
                    this.ReturnToPool();
                }
            }
        }

        private bool FindNewTarget()
        {
            IDamageable newTarget = null;
            // The shuffled order makes the pick random. The loop skips the current target and any
            // with no health left, and it keeps looking past the previous target, which is chosen
            // only if no other valid candidate exists. With two enemies in range, the arrow
            // therefore bounces between them.
            foreach (IDamageable potencialNewTarget in targetsInside.Shuffle())
            {
                if (potencialNewTarget != currentTarget && potencialNewTarget.CurrentHealth > 0)
                {
                    newTarget = potencialNewTarget;
                    if (lastTarget != potencialNewTarget)
                    {
                        break;
                    }
                }
            }

            if (newTarget != null)
            {
                // Shifting the chain makes the next search avoid going straight back unless
                // nothing else is in range.
                lastTarget = currentTarget;
                currentTarget = newTarget;
                return true;
            }
            
            return false;
        }

        private void OnTriggerEnter2D(Collider2D col)
        {
            // Only colliders with an attached rigidbody carrying an IDamageable count. Because the
            // lookup uses the rigidbody, several colliders on one body map to a single entry.
            if (col.attachedRigidbody && col.attachedRigidbody.TryGetComponent<IDamageable>(out IDamageable target) && !targetsInside.Contains(target))
            {
                targetsInside.Add(target);
            }
        }
        
        private void OnTriggerExit2D(Collider2D col)
        {
            if (col.attachedRigidbody && col.attachedRigidbody.TryGetComponent<IDamageable>(out IDamageable target))
            {
                targetsInside.Remove(target);
            }
        }
    }
}
