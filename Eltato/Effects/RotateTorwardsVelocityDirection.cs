/*
 * Turns the object each frame so its local right axis points along the rigidbody's velocity,
 * keeping the x and y angles read in Awake.
 */
using UnityEngine;

namespace Eltato.Effects
{
    public class RotateTorwardsVelocityDirection : MonoBehaviour
    {
        [SerializeField] private Rigidbody2D rigidbody2d;

        private Vector3 currentRotation;

        private void Awake()
        {
            currentRotation = transform.rotation.eulerAngles;
        }

        private void Update()
        {
            // A velocity of (0, -3) gives -90 degrees.
            currentRotation.z = Vector2.SignedAngle(Vector2.right, rigidbody2d.velocity.normalized);
            transform.rotation = Quaternion.Euler(currentRotation);
        }
    }
}
