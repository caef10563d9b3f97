/*
 * Pushable box whose mass comes from game settings by box size. Each physics step it runs a
 * downward GroundCheck along its bottom edge. On leaving the ground, the box stops, freezes X,
 * takes a large mass and turns on its hit box. On landing, it unfreezes X, plays a sound and hides
 * the hit box, but keeps the large mass. EnableInteraction and DisableInteraction switch between
 * the normal and large mass only while grounded. Awake starts the box in the heavy state.
 */
using System;

using Eltato.Audio;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Persistence.Converters;
using Eltato.Shared.Miscellaneous;

using UnityEngine;

using Random = UnityEngine.Random;

namespace Eltato.SceneObjects
{
    public class MovingBox : MonoBehaviour
    {
        [SerializeField]
        private MovingBoxType movingBoxType;

        [SerializeField]
        private Rigidbody2D body;
        
        [SerializeField]
        private BoxCollider2D boxCollider;

        /// <summary>
        /// offset.x widens the ground-check span, and offset.y raises its origin.
        /// </summary>
        [SerializeField]
        private Vector2 offset;
        
        [SerializeField]
        [Range(0, 1)]
        private float groundDistance = 0.1f;
        
        [SerializeField]
        [Range(2, 6)]
        private int raycastCount = 3;

        [SerializeField]
        private LayerMask groundLayer;

        [SerializeField]
        private HitBox hitBox;

        [SerializeField]
        private SoundReference hitGroundSound;
        
        private GroundCheck groundCheck;

        private float originalMass;
        private bool isGrounded;
        private bool wasGrounded;

        /// <summary>
        /// Large mass used while interaction is off or while falling, so pushes barely move the
        /// box.
        /// </summary>
        private const float boxStopMass = 999;

        private void Awake()
        {
            originalMass = movingBoxType switch
                           {
                               MovingBoxType.SmallBox => GameSettings.SceneObjects.SmallBoxMass,
                               MovingBoxType.BigBox => GameSettings.SceneObjects.BigBoxMass,
                               _ => throw new NotImplementedException()
                           };

            body.mass = originalMass;

            groundCheck = new GroundCheck(Vector3.down, 
                                          Vector3.right, 
                                          GetSurfaceSize(), 
                                          groundDistance, 
                                          raycastCount);

            // Seeding wasGrounded with the same value keeps the first FixedUpdate from seeing a
            // false start or end of a fall.
            wasGrounded = isGrounded = groundCheck.CheckGround(GetGroundCheckOrigin(), groundLayer);

            // Leaves a grounded box heavy and still until EnableInteraction is called.
            DisableInteraction();
        }

        private void OnValidate()
        {
            // Rebuilds the ground check during play so Inspector edits take effect; outside play,
            // Awake builds it.
            if (Application.isPlaying && boxCollider != null)
            {
                groundCheck = new GroundCheck(Vector3.down, 
                                              Vector3.right, 
                                              GetSurfaceSize(), 
                                              groundDistance, 
                                              raycastCount);
            }
        }

        private void FixedUpdate()
        {
            isGrounded = groundCheck.CheckGround(GetGroundCheckOrigin(), groundLayer);

            // Only changes count: grounded last step and airborne now starts a fall, and the
            // reverse ends one.
            var startFalling = wasGrounded && isGrounded == false;
            var stopFalling = wasGrounded == false && isGrounded;

            if (startFalling)
            {
                StartFalling();
            }

            if (stopFalling)
            {
                StopFalling();
            }

            wasGrounded = isGrounded;
        }

        public void EnableInteraction()
        {
            if (isGrounded)
            {
                body.mass = originalMass;
            }
        }

        public void DisableInteraction()
        {
            if (isGrounded)
            {
                body.mass = boxStopMass;
                body.velocity = Vector2.zero;
            }
        }

        private void StartFalling()
        {
            // Freezing X with zero velocity drops the box straight down, discarding any push it
            // had.
            body.constraints |= RigidbodyConstraints2D.FreezePositionX;

            body.velocity = Vector2.zero;
            body.mass = boxStopMass;

            hitBox.gameObject.SetActive(true);
        }

        private void StopFalling()
        {
            body.constraints &= ~RigidbodyConstraints2D.FreezePositionX;
            
            hitGroundSound.PlaySound(transform);

            hitBox.gameObject.SetActive(false);
        }

        private Vector3 GetGroundCheckOrigin()
        {
            // Example: box at (0, 0) with bounds width 1, edgeRadius 0.05 and offset (0, 0) gives
            // a surface of 1.1 and an origin of (-0.55, 0.1), the left end raised by twice the
            // edge radius.
            return transform.position - new Vector3(GetSurfaceSize() / 2, -boxCollider.edgeRadius * 2 - offset.y);
        }
        
        private float GetSurfaceSize()
        {
            return boxCollider.bounds.size.x + boxCollider.edgeRadius * 2 + offset.x;
        }

        private void OnDrawGizmos()
        {
            if (boxCollider == null)
            {
                return;
            }

            // Red means grounded and green means airborne.
            Gizmos.color = isGrounded ? Color.red : Color.green;
            GroundCheck.DrawGizmos(GetGroundCheckOrigin(), raycastCount, GetSurfaceSize(), groundDistance);
        }
    }
}
