/*
 * An enemy's sight: its trigger collects the bodies that enter it and drops them when they leave.
 * FindTargetInsideRange gives the first one still active.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Eltato.AI
{
    public class ViewDetection : MonoBehaviour
    {
        private readonly List<Transform> targetsInside = new List<Transform>();

        public bool FindTargetInsideRange(out Transform target)
        {
            targetsInside.RemoveAll(t => t == null);
            target = targetsInside.Find(t => t.gameObject.activeInHierarchy);
            return target != null;
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            var target = collision.attachedRigidbody ? collision.attachedRigidbody.transform : collision.transform;
            if (!targetsInside.Contains(target)) targetsInside.Add(target);
        }

        private void OnTriggerExit2D(Collider2D collision)
        {
            var target = collision.attachedRigidbody ? collision.attachedRigidbody.transform : collision.transform;
            targetsInside.Remove(target);
        }

        private void OnDisable()
        {
            targetsInside.Clear();
        }
    }
}
