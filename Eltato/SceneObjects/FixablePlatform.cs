/*
 * Carries bodies that land on it by reparenting them under the platform. When a collision touches
 * platformCollider, the body's transform and its old parent are recorded, and PlayerReference gets
 * the platform as the connected body. When that body leaves, it is restored to its old parent if
 * still active and is dropped from the record. On destroy, only a recorded child named "Player" is
 * moved back.
 */
using System.Collections.Generic;

using Eltato.Player.References;

using UnityEngine;

namespace Eltato.SceneObjects
{
    public class FixablePlatform : MonoBehaviour
    {
        [SerializeField]
        private Collider2D platformCollider;

        private readonly Dictionary<Transform, Transform> children = new Dictionary<Transform, Transform>();

        private void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision.collider.IsTouching(platformCollider))
            {
                var collisionTransform = collision.collider.attachedRigidbody.transform;

                // The check keeps repeated contacts from overwriting the saved parent with the
                // platform itself.
                if (children.ContainsKey(collisionTransform) == false)
                {
                    children[collisionTransform] = collisionTransform.parent;

                    PlayerReference.SetConnectedBody(transform, collision.collider);
                    collisionTransform.SetParent(transform);
                }
            }
        }

        private void OnCollisionExit2D(Collision2D collision)
        {
            var collisionTransform = collision.collider.attachedRigidbody.transform;

            if (children.ContainsKey(collisionTransform))
            {
                // An inactive body is neither reparented nor disconnected, but its entry is still
                // removed.
                if (collisionTransform.gameObject.activeSelf)
                {
                    PlayerReference.SetConnectedBody(null, collision.collider);
                    collisionTransform.SetParent(children[collisionTransform]);
                }

                children.Remove(collisionTransform);
            }
        }
        
        private void OnDestroy()
        {
            foreach (var (child, parent) in children)
            {
                if (child.name == "Player")
                {
                    child.SetParent(parent);
                }
            }
            
            children.Clear();
        }
    }
}
