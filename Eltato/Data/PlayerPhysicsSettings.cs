/*
 * The player's movement tuning: velocities and gravity scales of each move, dash and jump values,
 * ground and wall ray lengths, injury and death pushes, the rope swing, and the spider stun.
 */
using UnityEngine;

namespace Eltato.Data
{
    /// <summary>
    /// Marked serializable but not a ScriptableObject, so an instance lives inside whatever object
    /// holds it as a field and is edited there in the inspector. The initialisers below are the
    /// values a fresh instance starts with, before any saved data replaces them.
    /// </summary>
    [System.Serializable]
    public class PlayerPhysicsSettings
    {
        /// <summary>
        /// Each value is a private serialized field with a read-only property further down, so
        /// other code can read the tuning but cannot change it through this class. A new value
        /// needs both a field and a matching property.
        /// </summary>
        [Header("Move")]
        [SerializeField] private float groundMoveVelocity = 5f;
        [SerializeField] private float airMoveVelocity = 5f;
        [SerializeField] private float blockingMoveVelocity = 2f;
        [SerializeField] private float maxFallingVelocity = 20f;
        /// <summary>
        /// Range limits the slider to 0 through 90 only while editing in the inspector. A value
        /// assigned from code is not clamped.
        /// </summary>
        [SerializeField, Range(0, 90)] private float maxSlopeAngle = 45f;

        [Header("Gravity")]
        [SerializeField] private float groundedGravity = 1f;
        [SerializeField] private float airGravity = 3f;
        [SerializeField] private float jumpGravity = 2f;

        [Header("Jump")]
        [SerializeField] private float firstJumpVelocity = 12f;
        [SerializeField] private float secondJumpVelocity = 10f;
        /// <summary>
        /// Unlike its neighbours, this is a height rather than a velocity.
        /// </summary>
        [SerializeField] private float minimumJumpHeight = 1f;
        [SerializeField] private float hyperJumpVelocity = 20f;
        [SerializeField] private float hyperJumpGravity = 2f;
        [SerializeField] private float hyperJumpMinVelocity = 2f;
        [SerializeField] private float airBoostDamp = 5f;

        [Header("Dash")]
        [SerializeField] private float groundDashVelocity = 12f;
        [SerializeField] private float groundDashDuration = 0.25f;
        [SerializeField] private float airDashVelocity = 12f;
        [SerializeField] private float airDashDuration = 0.2f;
        /// <summary>
        /// The hop back of a dodge: x away from the facing, y up.
        /// </summary>
        [SerializeField] private Vector2 dodgeVelocity = new Vector2(6f, 6f);

        [Header("Strong Shoot")]
        [SerializeField] private float strongShootJumpVelocity = 8f;
        [SerializeField] private float strongShootJumpGravity = 2f;
        [SerializeField] private float strongShootFallingGravity = 3f;
        /// <summary>
        /// The default is negative. The sign sets which way the rotation turns, so making it
        /// positive reverses the direction.
        /// </summary>
        [SerializeField] private float strongShootRotationDegrees = -30f;

        [Header("Rope")]
        [SerializeField] private float angularVelocity = 1f;
        [SerializeField] private float ropeExponent = -0.5f;
        [SerializeField] private float ropeAirBoost = 5f;
        [SerializeField] private float correctionSmoothness = 5f;

        [Header("Raycasts")]
        [SerializeField] private Vector2 raycastOffset = new Vector2(0.1f, 0f);
        [SerializeField] private float raycastGroundLength = 0.1f;
        /// <summary>
        /// Defaults to half the grounded length (0.05 against 0.1), so the check reaches a shorter
        /// distance while airborne.
        /// </summary>
        [SerializeField] private float raycastAirGroundLength = 0.05f;
        [SerializeField] private float raycastSlopLength = 0.5f;
        [SerializeField] private float raycastBoxLength = 0.1f;

        [Header("Injury")]
        [SerializeField] private float slightInjuryDisplacement = 0.5f;
        /// <summary>
        /// The push is a Vector2 with separate x and y parts. Here both default to 5, while the
        /// death push below defaults to (3, 6) and favours height.
        /// </summary>
        [SerializeField] private Vector2 criticalInjuryVelocity = new Vector2(5f, 5f);
        /// <summary>
        /// Minimum stun in x, maximum in y.
        /// </summary>
        [SerializeField] private Vector2 criticalInjuryStunTime = new Vector2(0.3f, 0.8f);
        [SerializeField] private Vector2 deathVelocity = new Vector2(3f, 6f);
        /// <summary>
        /// A plain float with no inspector limit, so zero or a negative value can be entered.
        /// </summary>
        [SerializeField] private float dyingMinTime = 1f;

        [Header("Spider Stun")]
        [SerializeField] private float spiderStunMaxDuration = 3f;
        /// <summary>
        /// Min(1) keeps the inspector from storing a count below one. With the default of 6, six
        /// moves are required.
        /// </summary>
        [SerializeField, Min(1)] private int movesToEscapeSpiderStun = 6;

        /// <summary>
        /// Each property returns its field unchanged. Because Vector2 is a struct, the Vector2
        /// properties hand callers a copy, and changing that copy leaves the stored value as it
        /// was.
        /// </summary>
        public float GroundMoveVelocity => groundMoveVelocity;
        public float AirMoveVelocity => airMoveVelocity;
        public float BlockingMoveVelocity => blockingMoveVelocity;
        public float MaxFallingVelocity => maxFallingVelocity;
        public float MaxSlopeAngle => maxSlopeAngle;
        public float GroundedGravity => groundedGravity;
        public float AirGravity => airGravity;
        public float JumpGravity => jumpGravity;
        public float FirstJumpVelocity => firstJumpVelocity;
        public float SecondJumpVelocity => secondJumpVelocity;
        public float MinimumJumpHeight => minimumJumpHeight;
        public float HyperJumpVelocity => hyperJumpVelocity;
        public float HyperJumpGravity => hyperJumpGravity;
        public float HyperJumpMinVelocity => hyperJumpMinVelocity;
        public float AirBoostDamp => airBoostDamp;
        public float GroundDashVelocity => groundDashVelocity;
        public float GroundDashDuration => groundDashDuration;
        public float AirDashVelocity => airDashVelocity;
        public float AirDashDuration => airDashDuration;
        public Vector2 DodgeVelocity => dodgeVelocity;
        public float StrongShootJumpVelocity => strongShootJumpVelocity;
        public float StrongShootJumpGravity => strongShootJumpGravity;
        public float StrongShootFallingGravity => strongShootFallingGravity;
        public float StrongShootRotationDegrees => strongShootRotationDegrees;
        public float AngularVelocity => angularVelocity;
        public float RopeExponent => ropeExponent;
        public float RopeAirBoost => ropeAirBoost;
        public float CorrectionSmoothness => correctionSmoothness;
        public Vector2 RaycastOffset => raycastOffset;
        public float RaycastGroundLength => raycastGroundLength;
        public float RaycastAirGroundLength => raycastAirGroundLength;
        public float RaycastSlopLength => raycastSlopLength;
        public float RaycastBoxLength => raycastBoxLength;
        public float SlightInjuryDisplacement => slightInjuryDisplacement;
        public Vector2 CriticalInjuryVelocity => criticalInjuryVelocity;
        public Vector2 CriticalInjuryStunTime => criticalInjuryStunTime;
        public Vector2 DeathVelocity => deathVelocity;
        public float DyingMinTime => dyingMinTime;
        public float SpiderStunMaxDuration => spiderStunMaxDuration;
        /// <summary>
        /// This is the only integer setting in the class. All the others are float or Vector2.
        /// </summary>
        public int MovesToEscapeSpiderStun => movesToEscapeSpiderStun;
    }
}
