/*
 * Drives the player's Rigidbody2D and composite collider: movement, ground and slope probing,
 * layer and friction switching, and compensation for moving platforms. Init subscribes to
 * PlayerReference.OnAttachConnectedBody, and Destroy must remove that subscription. Update turns
 * the attached body stored by that event into a velocity, and SetVelocity subtracts it when the
 * player moves against the platform. Ground checks cast five downward rays from GeneratePoints,
 * while the air-to-ground check uses an overlap box just under the collider. CheckSlope shapes the
 * ground and dash velocities, and CheckInclination builds on it for air dashes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eltato.Data;
using Eltato.Player.References;
using Eltato.SceneObjects;
using Eltato.Shared.ExtensionMethods;
using Eltato.Shared.Utils;
using UnityEngine;

namespace Eltato.Player
{
    [Serializable]
    public class PlayerPhysics
    {
        // LAYERS
        [SerializeField]
        private LayerMask groundLayer;

        [SerializeField]
        private LayerMask playerInvincible;

        [SerializeField]
        private LayerMask playerDefault;

        [SerializeField]
        private LayerMask platformLayer;

        // COLLIDER
        [SerializeField]
        private CompositeCollider2D playerCollider;

        public CompositeCollider2D PlayerCollider => playerCollider;

        public Transform Transform => playerCollider.transform;

        public Vector2 Velocity => ColliderRigidbody2d.velocity;

        /// <summary>
        /// The box hangs directly under the collider, with its center half a RaycastAirGroundLength
        /// below bounds.min.y so that its top edge touches the collider's bottom. For example, a
        /// bottom at y=2 and a length of 0.2 give a center at 1.9, so the box spans 1.8 to 2.0.
        /// </summary>
        public Vector2 OverlapBoxCenter => new Vector2
        {
            x = playerCollider.bounds.center.x,
            y = playerCollider.bounds.min.y - Settings.RaycastAirGroundLength / 2.0f
        };

        /// <summary>
        /// The width is the collider width minus MovingBoxRaycastThreshold on each side, so a
        /// 1.0-wide collider gives a 0.98-wide box.
        /// </summary>
        public Vector2 OverlapBoxSize =>
            new Vector2(playerCollider.bounds.size.x - MovingBoxRaycastThreshold * 2.0f,
                Settings.RaycastAirGroundLength);

        private PlayerPhysicsSettings Settings => GameSettings.Player.Physics;

        private Vector2 RaycastOffset => Settings.RaycastOffset;

        private Rigidbody2D ColliderRigidbody2d => playerCollider.attachedRigidbody;

        private float RayCastSlopDistance => Settings.RaycastSlopLength;

        private float MaxSlopeAngle => Settings.MaxSlopeAngle;

        [SerializeField]
        private Rigidbody2D triggerRigidbody2d;

        // COLLIDERS
        [SerializeField]
        private BoxCollider2D[] topColliders;

        // MATERIALS

        [SerializeField]
        private PhysicsMaterial2D fullFrictionMaterial;

        [SerializeField]
        private PhysicsMaterial2D zeroFrictionMaterial;

        // DEBUG REAL TIME VELOCITY

        [SerializeField]
        private bool debugPlayerRealVelocity;

        [SerializeField]
        private Vector2 playerRealVelocity;

        private Vector2 playerLastPosition;

        public void Init()
        {
            PlayerReference.OnAttachConnectedBody += AttachConnectedBody;
        }

        /// <summary>
        /// Both velocities are position deltas divided by Time.fixedDeltaTime, so they are only
        /// right when this runs once per fixed step. attachedBodyVelocity is reset first, so after
        /// detaching, SetVelocity sees no platform motion. For example, a platform moving from
        /// x=3.00 to 3.04 with a 0.02 step gives 2.
        /// </summary>
        public void Update()
        {
            if (debugPlayerRealVelocity)
            {
                var newPos = ColliderRigidbody2d.position;
                playerRealVelocity = (newPos - playerLastPosition) / Time.fixedDeltaTime;
                playerLastPosition = newPos;
            }

            attachedBodyVelocity = Vector2.zero;

            if (attachedBody != null)
            {
                var newAttachedBodyPosition = attachedBody.position;
                attachedBodyVelocity = (newAttachedBodyPosition - lastAttachedBodyPosition) / Time.fixedDeltaTime;
                lastAttachedBodyPosition = newAttachedBodyPosition;
            }
        }

        public void Destroy()
        {
            PlayerReference.OnAttachConnectedBody -= AttachConnectedBody;
        }

        private Transform attachedBody;

        private MovingBox lastBoxEnabled;

        /// <summary>
        /// Events for other colliders are ignored. A null body detaches the player. A non-null body
        /// has its position recorded here, so the first Update delta is zero rather than a jump
        /// from an old position.
        /// </summary>
        public void AttachConnectedBody(Transform body, Collider2D collider2D)
        {
            if (collider2D == playerCollider)
            {
                attachedBody = body;
                if (attachedBody != null) lastAttachedBodyPosition = attachedBody.position;
            }
        }

        /// <summary>
        /// Mathf.Log base 2 turns a single-bit mask into its layer index, so a mask value of 256
        /// becomes layer 8. A mask with several bits set gives a fraction that the cast truncates.
        /// The layer goes on the trigger rigidbody's object, not on the collider body.
        /// </summary>
        public void PlayerDefaultLayer()
        {
            triggerRigidbody2d.gameObject.layer = (int) Mathf.Log(playerDefault.value, 2);
        }

        public void PlayerInvincibleLayer()
        {
            triggerRigidbody2d.gameObject.layer = (int) Mathf.Log(playerInvincible.value, 2);
        }

        public bool IsPlayerInvincible()
        {
            return triggerRigidbody2d.gameObject.layer == (int) Mathf.Log(playerInvincible.value, 2);
        }

        public void FullFriction()
        {
            ColliderRigidbody2d.sharedMaterial = fullFrictionMaterial;
        }

        public void NoFriction()
        {
            ColliderRigidbody2d.sharedMaterial = zeroFrictionMaterial;
        }

        public void SetActiveTopCollider(bool enable)
        {
            foreach (var topCollider in topColliders)
                topCollider.enabled = enable;
        }

        public void SetGravityScale(float gravityScale)
        {
            ColliderRigidbody2d.gravityScale = gravityScale;
        }

        public bool LookRight => Direction > 0;

        public float Direction => Transform.right.x;

        /// <summary>
        /// A zero input keeps the current facing. Flipping rotates the transform 180 degrees about
        /// Y, which moves Transform.right.x, and so Direction, between 1 and -1.
        /// </summary>
        public void UpdateFlip(float direction)
        {
            if (direction == 0) return;

            if ((direction > 0) != LookRight) Transform.Rotate(0f, 180f, 0f);
        }

        public void SetVelocityX(float xVelocity)
        {
            SetVelocity(new Vector2(xVelocity, ColliderRigidbody2d.velocity.y));
        }

        public void SetVelocityY(float yVelocity)
        {
            SetVelocity(new Vector2(ColliderRigidbody2d.velocity.x, yVelocity));
        }

        /// <summary>
        /// Compensation happens only when the attached body moves horizontally and the requested x
        /// sign opposes it, and Mathf.Sign counts 0 as positive. A platform at +2 with a request of
        /// -5 gives -7. A platform at -2 with a request of 0 gives +2. A request in the same
        /// direction as the platform passes unchanged.
        /// </summary>
        public void SetVelocity(Vector2 velocity)
        {
            if (attachedBody != null && attachedBodyVelocity.sqrMagnitude > 0.0f)
            {
                var differentDirection = Mathf.Abs(attachedBodyVelocity.x) > 0.0f;

                var velocitySign = Mathf.RoundToInt(Mathf.Sign(velocity.x));

                if (differentDirection)
                {
                    var attachedXSign = Mathf.RoundToInt(Mathf.Sign(attachedBodyVelocity.x));

                    if (velocitySign != attachedXSign)
                        velocity.x -= attachedBodyVelocity.x;
                }
            }

            ColliderRigidbody2d.velocity = velocity;
        }

        /// <summary>
        /// On flat ground, or on slopes outside MinSlopeAngle..MaxSlopeAngle, the current vertical
        /// velocity is kept. On an accepted slope, the full speed is turned along the slope angle
        /// and mirrored by direction.
        /// </summary>
        public void SetGroundVelocity(float direction, float speed)
        {
            var currentVelocity = ColliderRigidbody2d.velocity;
            var newVelocity = new Vector2(direction * speed, currentVelocity.y);

            if (CheckSlope(out var angle))
            {
                newVelocity = MathUtils.AngleToDirection(angle, speed);
                newVelocity.x *= direction;
            }

            SetVelocity(newVelocity);
        }

        /// <summary>
        /// The vertical velocity starts at zero. With followSlope off, an accepted slope with a
        /// positive angle, which rises in the facing direction, stops the dash completely, while a
        /// downhill slope keeps the flat dash.
        /// </summary>
        public void SetGroundDashVelocity(float direction, float speed, bool followSlope = true)
        {
            var newVelocity = new Vector2(direction * speed, 0);

            if (CheckSlope(out var angle))
            {
                if (followSlope)
                {
                    newVelocity = MathUtils.AngleToDirection(angle, speed);
                    newVelocity.x *= direction;
                }
                else if (angle > 0)
                {
                    newVelocity = Vector2.zero;
                }
            }

            SetVelocity(newVelocity);
        }

        /// <summary>
        /// Writes the rigidbody directly, so this setter skips the platform compensation in
        /// SetVelocity. The angle only applies when CheckInclination finds a too-steep rise with a
        /// surface ahead.
        /// </summary>
        public void SetAirDashVelocity(float direction, float speed)
        {
            var newVelocity = new Vector2(direction * speed, 0);

            if (CheckInclination(out var angle))
            {
                newVelocity = MathUtils.AngleToDirection(angle, speed);
                newVelocity.x *= direction;
            }

            ColliderRigidbody2d.velocity = newVelocity;
        }

        public void Knockback(float direction)
        {
            playerCollider.Knockback(Settings.SlightInjuryDisplacement, groundLayer, direction);
        }

        /// <summary>
        /// Any box enabled earlier is disabled first, so at most one box is interactive at a time.
        /// Three rays of RaycastBoxLength run in the facing direction, with the outer two inset by
        /// MovingBoxRaycastThreshold. They are tried top, then bottom, then middle, and the first
        /// that hits a MovingBox wins.
        /// </summary>
        public void EnableBoxInFront()
        {
            DisableLastBox();

            var right = Transform.right;

            var bounds = playerCollider.bounds;
            var center = bounds.center;

            var top = new Vector3(center.x, bounds.max.y - MovingBoxRaycastThreshold);
            var bottom = new Vector3(center.x, bounds.min.y + MovingBoxRaycastThreshold);

            var tHit = Physics2D.Raycast(top, right, Settings.RaycastBoxLength);

            var mHit = Physics2D.Raycast(center, right, Settings.RaycastBoxLength);

            var bHit = Physics2D.Raycast(bottom, right, Settings.RaycastBoxLength);

            if ((TryFindBox(tHit) || TryFindBox(bHit) || TryFindBox(mHit)) && lastBoxEnabled != null)
                lastBoxEnabled.EnableInteraction();
        }

        public void DisableLastBox()
        {
            if (lastBoxEnabled)
            {
                lastBoxEnabled.DisableInteraction();
                lastBoxEnabled = null;
            }
        }
        /// <summary>
        /// TryGetComponent writes lastBoxEnabled through the out parameter, so a hit on an object
        /// without a MovingBox sets it to null. A missed ray leaves it untouched.
        /// </summary>
        private bool TryFindBox(RaycastHit2D hit)
        {
            return hit && hit.transform.TryGetComponent<MovingBox>(out lastBoxEnabled);
        }

        /// <summary>
        /// The drop-through only happens when every ground collider under the player is a Platform.
        /// If any of them is not, the method returns before disabling anything.
        /// </summary>
        public void JumpOff()
        {
            var platforms = new List<Platform>();

            var colliders = GetGroundColliders();

            foreach (var groundCollider in colliders)
                if (groundCollider.TryGetComponent<Platform>(out var platform))
                    platforms.Add(platform);
                else return; // Return if try hit ground

            foreach (var platform in platforms)
                platform.DisableCollision(PlayerCollider);
        }

        private bool airCheck;

        public bool CheckGround()
        {
            airCheck = false;
            return RayCastGroundCheck(Settings.RaycastGroundLength);
        }

        /// <summary>
        /// Any ground-layer collider in the box counts, but platform-layer colliders count only
        /// when they actually touch the player collider, so a platform that merely overlaps the box
        /// is not treated as ground.
        /// </summary>
        public bool CheckAirToGround()
        {
            airCheck = true;
            var col = Physics2D.OverlapBoxAll(OverlapBoxCenter, OverlapBoxSize, 0, groundLayer);
            return col.Any(IsGround);
        }

        private bool IsGround(Collider2D groundCollider)
        {
            return !groundCollider.CompareLayer(platformLayer) || playerCollider.IsTouching(groundCollider);
        }

        private bool RayCastGroundCheck(float rayLength)
        {
            var points = GeneratePoints();

            foreach (var point in points)
                if (Physics2D.Raycast(point, Vector2.down, rayLength, groundLayer))
                    return true;

            return false;
        }

        /// <summary>
        /// Uses fixed 0.5 rays instead of the lengths from the settings, and lists each collider
        /// once even when several rays hit it. Hits whose normal leans more than MaxSlopeAngle from
        /// up are skipped, such as a 60-degree face when the maximum is 45.
        /// </summary>
        public List<Collider2D> GetGroundColliders()
        {
            var points = GeneratePoints();

            var colliders = new List<Collider2D>();

            foreach (var point in points)
            {
                var hit = Physics2D.Raycast(point, Vector2.down, 0.5f, groundLayer);

                if (!hit) continue;

                var collider = hit.collider;

                if (colliders.Contains(collider)) continue;

                var angle = Mathf.Abs(Vector2.SignedAngle(Vector2.up, hit.normal));

                if (angle > Settings.MaxSlopeAngle) continue; // Don`t add curve

                colliders.Add(collider);
            }

            return colliders;
        }

        // DEBUG

        public void DrawGizmos()
        {
            var length = airCheck ? Settings.RaycastAirGroundLength : Settings.RaycastGroundLength;
            DrawRays(length);

            Gizmos.DrawWireCube(OverlapBoxCenter, OverlapBoxSize);
        }

        private void DrawRays(float rayLength)
        {
            var points = new List<float>();

            var bounds = PlayerCollider.bounds;

            points.Add(bounds.min.x - RaycastOffset.x);
            points.Add(bounds.min.x + RaycastOffset.x);
            points.Add(Transform.position.x);
            points.Add(bounds.max.x - RaycastOffset.x);
            points.Add(bounds.max.x + RaycastOffset.x);

            foreach (var point in points)
            {
                var pointPosition = new Vector2(point, Transform.position.y + RaycastOffset.y);
                Gizmos.DrawLine(pointPosition, pointPosition + Vector2.down * rayLength);
            }
        }

        private void DrawBox(float boxSize)
        {
            var box = GenerateBox();
            var boxSizeDraw = new Vector3(0f, boxSize, 0f);

            // Calculate our cube corners in world space
            var frontBottomLeft = new Vector3(box.min.x, box.min.y, box.min.z) - boxSizeDraw;
            var frontBottomRight = new Vector3(box.max.x, box.min.y, box.min.z) - boxSizeDraw;
            var frontTopLeft = new Vector3(box.min.x, box.max.y, box.min.z);
            var frontTopRight = new Vector3(box.max.x, box.max.y, box.min.z);

            Gizmos.DrawLine(frontBottomLeft, frontBottomRight);
            Gizmos.DrawLine(frontBottomLeft, frontTopLeft);
            Gizmos.DrawLine(frontTopLeft, frontTopRight);
            Gizmos.DrawLine(frontBottomRight, frontTopRight);
        }

        /// <summary>
        /// Casts two rays down from half the collider width to the right and left of the transform,
        /// raised by RaycastOffset.y. The angle is the normal's angle to Transform.right minus 90,
        /// so it is signed by facing: flat ground gives 0, and a 30-degree rise ahead puts the
        /// normal 120 degrees from right, giving +30. Angles under MinSlopeAngle report 0 as flat.
        /// </summary>
        private bool CheckSlope(out float slopeAngle)
        {
            var origin = (Vector2) Transform.position;
            origin.y += RaycastOffset.y;
            origin.x += playerCollider.bounds.size.x / 2.0f;
            var hitFront = Physics2D.Raycast(origin, Vector2.down, RayCastSlopDistance, groundLayer);
            origin.x -= playerCollider.bounds.size.x;
            var hitBack = Physics2D.Raycast(origin, Vector2.down, RayCastSlopDistance, groundLayer);

            // Uses the higher of the two hit points; a missed ray is never chosen over a hit.
            var bestHit = hitBack && (!hitFront || hitBack.point.y > hitFront.point.y) ? hitBack : hitFront;

            if (bestHit)
            {
                slopeAngle = Vector2.Angle(bestHit.normal, Transform.right) - 90.0f;
                var slopeAbsAngle = Mathf.Abs(slopeAngle);
                if (slopeAbsAngle >= MinSlopeAngle && slopeAbsAngle <= MaxSlopeAngle) return true;
                // Slopes steeper than the max return false but keep their measured angle.
                if (slopeAbsAngle > MaxSlopeAngle) return false;
            }

            slopeAngle = 0;
            return false;
        }

        /// <summary>
        /// Continues only when CheckSlope failed but left a positive angle, which happens only for
        /// rises steeper than MaxSlopeAngle. It then confirms a surface ahead with a ray along the
        /// facing direction, cast from the collider's leading edge at transform height.
        /// </summary>
        private bool CheckInclination(out float slopeAngle)
        {
            if (CheckSlope(out slopeAngle) || slopeAngle <= 0f) return false;

            var origin = (Vector2) Transform.position;

            origin.x += playerCollider.bounds.size.x / 2.0f * Transform.right.x;

            return Physics2D.Raycast(origin, Transform.right, RayCastSlopDistance, groundLayer);
        }

        /// <summary>
        /// Makes five origins at transform height plus RaycastOffset.y: one just outside and one
        /// just inside each collider edge, plus one beside the transform. With bounds 0..1 and
        /// offset.x 0.1, the x values are -0.1, 0.1, transform x+0.1, 0.9 and 1.1.
        /// </summary>
        private List<Vector2> GeneratePoints()
        {
            var points = new List<Vector2>();

            var bounds = PlayerCollider.bounds;

            var y = Transform.position.y + RaycastOffset.y;

            points.Add(new Vector2(bounds.min.x - RaycastOffset.x, y));

            points.Add(new Vector2(bounds.min.x + RaycastOffset.x, y));

            points.Add(new Vector2(Transform.position.x + RaycastOffset.x, y));

            points.Add(new Vector2(bounds.max.x - RaycastOffset.x, y));

            points.Add(new Vector2(bounds.max.x + RaycastOffset.x, y));

            return points;
        }

        private Bounds GenerateBox()
        {
            var bounds = PlayerCollider.bounds;
            return new Bounds
            {
                center = bounds.center,
                size = new Vector3(bounds.size.x, bounds.size.y, bounds.size.z)
            };
        }

        private Vector3 lastAttachedBodyPosition;

        private Vector2 attachedBodyVelocity;

        private const float MinSlopeAngle = 1.0f;

        private const float MovingBoxRaycastThreshold = 0.01f;
    }
}
