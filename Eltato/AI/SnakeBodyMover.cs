/*
 * Moves a serpent's body after its head: the head's path is kept as a list of points, and each
 * body part heads for the point listDistance points behind the part before it, at the serpent's
 * speed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Eltato.AI
{
    public class SnakeBodyMover : MonoBehaviour
    {
        [SerializeField] private Transform head;
        [SerializeField] private List<Transform> bodyParts = new List<Transform>();

        private readonly List<Vector3> path = new List<Vector3>();
        private int listDistance;
        private float speed;

        public void Init(int listDistance, float speed)
        {
            this.listDistance = listDistance;
            this.speed = speed;
            path.Clear();
        }

        private void Update()
        {
            if (path.Count == 0 || path[0] != head.position)
                path.Insert(0, head.position);

            // Only the points the last part can still reach are kept.
            int pointsKept = listDistance * bodyParts.Count + 1;
            if (path.Count > pointsKept)
                path.RemoveRange(pointsKept, path.Count - pointsKept);

            for (int i = 0; i < bodyParts.Count; i++)
            {
                Vector3 target = path[Mathf.Min((i + 1) * listDistance, path.Count - 1)];
                bodyParts[i].position = Vector3.MoveTowards(bodyParts[i].position, target, speed * Time.deltaTime);
            }
        }
    }
}
