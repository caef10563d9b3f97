/*
 * Swings the player on a rope ring as a pendulum. The swing angle is sin(time) × SwingAngle, the
 * point at that angle and RopeLength from the ring Center becomes swingPosition, and the transform
 * is eased onto it and rotated toward the ring. Entry attaches the rope, disables platform
 * collisions, zeroes velocity and gravity, and restores both jumps and the air dash. Exit undoes
 * the attachment, the rotation and the camera change. Rope input releases into a fall, and jump
 * input leaves by a hyper jump or a boosted jump.
 */
using Eltato.SceneObjects;
using Eltato.Shared.ExtensionMethods;
using Eltato.Shared.Utils;
using UnityEngine;

namespace Eltato.Player.States
{
    public class RopePS : PlayerState
	{
		/// <summary>
		/// Phases of the sine: at HalfPI the swing sits at +SwingAngle, and at OneHalfPI it sits at
		/// -SwingAngle.
		/// </summary>
		private const float TwoHalfPI = 7.853982f;
		private const float OneHalfPI = 4.712389f;
		private const float HalfPI = 1.5707964f;

		private Vector2 swingPosition;
		private float time;
		private float transition;
		private float angle;

		private float initialDirection;
		private bool goingBackward;

		private RopeController PlayerRope => Controller.RopeController;
		private float PlayerDirection => Physics.Direction;
		private Transform Transform => Physics.Transform;
		private Vector2 Position => Transform.position;

		private RopeRing currentTarget => PlayerRope.CurrentRing;
		/// <summary>
		/// Half of the ring's full arc, so the swing runs from -SwingAngle to +SwingAngle around
		/// straight down.
		/// </summary>
		public float SwingAngle => currentTarget.SwingAngle / 2;

		public override void EnterState()
		{
			Platform.DisableAll(Physics.PlayerCollider);
			Physics.SetVelocity(Vector2.zero);
			Physics.SetGravityScale(0);
			Animator.SwingBackward();

			SFX.Rope();

			PlayerRope.Attach();

			Blackboard.FirstJump = false;
			Blackboard.SecondJump = true;
			Blackboard.CanAirDash = true;

			initialDirection = Physics.Direction;
			goingBackward = true;
			transition = 0;

			CalculateStartPosition();
			Controller.CameraController.SwitchRopeCamera();
		}

		private void CalculateStartPosition()
		{
			Vector2 targetDirection = Position - currentTarget.Center;
			// Signed angle from straight down to the player. Outside ±SwingAngle it is clamped to
			// the nearest end of the arc, with the phase that matches that end.
			angle = Vector2.SignedAngle(Vector2.down, targetDirection);

			if (angle < -SwingAngle)
			{
				swingPosition = GetCirclePosition(-SwingAngle);
				angle = -SwingAngle;
				time = OneHalfPI;
			}
			else if (angle > SwingAngle)
			{
				swingPosition = GetCirclePosition(SwingAngle);
				angle = SwingAngle;
				time = HalfPI;
			}
			else
			{
				swingPosition = GetCirclePosition(angle);

				// Inside the arc the phase is chosen so that sin(time) reproduces the angle and
				// the swing moves the way the player faces. Facing right maps onto 1.5π–2.5π,
				// where sin rises; facing left maps onto 1.5π–0.5π, where it falls. For example,
				// angle 0 gives 2π facing right and π facing left, and both have sin 0.
				if (Physics.LookRight)
				{
					time = angle.Remap(-SwingAngle, SwingAngle, OneHalfPI, TwoHalfPI);
				}
				else
				{
					time = angle.Remap(-SwingAngle, SwingAngle, OneHalfPI, HalfPI);
				}
			}
		}

		private Vector2 GetCirclePosition(float angle)
		{
			// Angles here are measured from straight down, hence the -90 before one is turned into
			// a point on the circle.
			return MathUtils.AngleToDirection(angle - 90, currentTarget.RopeLength) + currentTarget.Center;
		}

		public override void UpdateState()
		{
			UpdateSwingPosition();
			UpdatePlayer();
			UpdateAnimation();
		}

		private void UpdateSwingPosition()
		{
			// Advances the phase by the fixed timestep, scaled by RopeLength raised to
			// RopeExponent, so rope length changes the swing rate.
			time += Time.fixedDeltaTime * PhysicsSettings.AngularVelocity * Mathf.Pow(currentTarget.RopeLength, Settings.Physics.RopeExponent);
			angle = Mathf.Sin(time) * SwingAngle;
			swingPosition = GetCirclePosition(angle);
		}

		private void UpdatePlayer()
		{
			Vector2 targetDirection = currentTarget.Center - Position;
			Quaternion desiredRotation = Quaternion.FromToRotation(Transform.up, targetDirection);

			// transition grows each step up to 1, blending from where the player grabbed the rope
			// onto the swing path. After that the position snaps exactly.
			if (transition < 1)
			{
				transition += PhysicsSettings.CorrectionSmoothness * Time.fixedDeltaTime;

				Transform.position = Vector2.Lerp(Transform.position, swingPosition, transition);
				Transform.rotation = Quaternion.Lerp(Transform.rotation, desiredRotation * Transform.rotation, transition);
			}
			else
			{
				Transform.rotation = desiredRotation * Transform.rotation;
				Transform.position = swingPosition;
			}
		}

		private void UpdateAnimation()
		{
			// True when the angle's sign is opposite to the facing sign, such as facing right on
			// the left side. goingBackward makes each animation start only on a change.
			bool isPositive = angle < 0 == PlayerDirection > 0;

			if (isPositive)
			{
				if (!goingBackward)
				{
					Animator.SwingBackward();
					goingBackward = true;
				}
			}
			else
			{
				if (goingBackward)
				{
					Animator.SwingForward();
					goingBackward = !goingBackward;
				}
			}
		}

		public override void ExitState()
		{
			Platform.EnableAll(Physics.PlayerCollider);
			PlayerRope.Detach();

			Transform.rotation = Quaternion.identity;
			// The swing rotates the transform, so facing is restored to what it was when the rope
			// was grabbed.
			Physics.UpdateFlip(initialDirection);

			Controller.CameraController.SwitchDefaultCamera();
		}

		public override void DrawGizmos()
		{
			Gizmos.color = Color.magenta;
			Gizmos.DrawSphere(swingPosition, 0.1f);
		}

		public override void EnterConditions()
		{
			Input.OnRopeDown += ReleaseRope;
			Input.OnJumpDown += PressJump;
		}

		public override void ExitConditions()
		{
			Input.OnRopeDown -= ReleaseRope;
			Input.OnJumpDown -= PressJump;
		}

		private void ReleaseRope()
		{
			SwitchState<FallingPS>();
		}

		private void PressJump()
		{
			VFX.SetActiveTrail(true);

			if (Input.UpDirectionPressed)
			{
				SwitchState<HyperJumpPS>();
			}
			else
			{
				Blackboard.AirBoost = PhysicsSettings.RopeAirBoost;
				Blackboard.FirstJump = true;

				SwitchState<JumpPS>();
			}
		}
	}
}
