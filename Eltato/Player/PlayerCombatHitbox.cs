/*
 * A hitbox that damages each rigidbody once while that rigidbody is listed in collisions. Because
 * entries are keyed by rigidbody, several colliders on one body count once. Without
 * removeCollisionOnExit, a body stays listed until the object is disabled. With it, exits and a
 * per-frame counter in Update unlist bodies so they can be hit again.
 */
using System.Collections.Generic;
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Player
{
    public class PlayerCombatHitbox : HitBox
    {
        [SerializeField]
        private bool removeCollisionOnExit;
        
        [SerializeField]
        private int removeFrameDelay = 50;

        /// <summary>
        /// Filled only when removeCollisionOnExit is set. Each entry holds the frames since its
        /// body was added or re-entered, and whether that body has left.
        /// </summary>
        protected Dictionary<Rigidbody2D,CollisionData> collisionDatas = new();

        protected class CollisionData
        {
            public int framePassed;
            public bool toRemove;

            public void Reset()
            {
                framePassed = 0;
                toRemove = false;
            }
        }
        
        protected readonly List<Rigidbody2D> collisions = new();

        private void OnDisable()
        {
            collisions.Clear();
            collisionDatas.Clear();
        }

        protected override void OnTriggerEnter2D(Collider2D collision)
        {
            var rb = collision.attachedRigidbody;
            if (rb == null) return;
            
            if (collisions.Contains(rb))
            {
                if (removeCollisionOnExit)
                {
                    // A re-entry before removal restarts the frame count and cancels the pending
                    // removal.
                    collisionDatas[rb].Reset();
                }
                return;
            }
            
            ApplyDamage(collision);
            collisions.Add(rb);
            
            if (removeCollisionOnExit)
                collisionDatas[rb] = new CollisionData();
        }

        protected virtual void OnTriggerExit2D(Collider2D collision)
        {
            if(!removeCollisionOnExit) return;
            
            var rb = collision.attachedRigidbody;
            if (rb == null) return;

            if (!collisions.Contains(rb)) return;
            
            // A body that leaves after more than removeFrameDelay frames is unlisted at once. An
            // earlier exit only marks it: with a delay of 50, an exit at frame 20 is removed by
            // Update when the count reaches 51.
            if (collisionDatas[rb].framePassed > removeFrameDelay)
            {
                collisions.Remove(rb);
                collisionDatas.Remove(rb);
                return;
            }
            
            collisionDatas[rb].toRemove = true;
        }

        protected virtual void Update()
        {
            if(!removeCollisionOnExit) return;
            
            for(var i = 0; i < collisions.Count; i++)
            {
                var c = collisions[i];
                var data = collisionDatas[c];
                data.framePassed++;
                
                if (data.toRemove && data.framePassed > removeFrameDelay)
                {
                    collisions.RemoveAt(i);
                    collisionDatas.Remove(c);
                    // Steps back so the element shifted into slot i is not skipped.
                    i--;
                }
            }
            
        }
    }
}
