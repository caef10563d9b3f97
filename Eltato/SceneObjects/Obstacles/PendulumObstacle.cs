/*
 * Swings a body on a sine curve between minus and plus the settings' maximum angle while its hit
 * box deals damage chosen by pendulum type. Awake turns the rotation placed in the scene into a
 * starting phase, and each FixedUpdate sets the angle, advances the phase and checks the swing
 * sound.
 */
using Eltato.Audio;
using Eltato.BattleSystem;
using Eltato.Data;
using UnityEngine;

namespace Eltato.SceneObjects.Obstacles
{
	public class PendulumObstacle : MonoBehaviour
	{
		#region Enum
		private enum PendulumType
		{
			GreatAxe,
			RockTrap
		}
		#endregion
		
		[SerializeField] private Rigidbody2D pendulumBody;
		[SerializeField] private HitBox hitBox;
		
		[SerializeField] private PendulumType pendulumType;
		[SerializeField] private SoundReference soundReference;

		private float time;
		private SoundInstance soundInstance;

		#region Data
		private static SceneObjectsSettings SceneObjects => GameSettings.SceneObjects;
		private static float Velocity => SceneObjects.PendulumVelocity;
		private static float MaxAngle => SceneObjects.PendulumMaxAngle;
		#endregion

		private void Awake()
		{
			DamageData damageData = pendulumType is PendulumType.GreatAxe
				? SceneObjects.GreatAxeDamage
				: SceneObjects.RockHammerDamage;
			
			hitBox.SetDamage(damageData, false);

			float bodyAngle = Mathf.Clamp(pendulumBody.rotation, -MaxAngle, MaxAngle);
			pendulumBody.SetRotation(bodyAngle);

			float lerp = Mathf.InverseLerp(-MaxAngle, MaxAngle, bodyAngle); // Get time inside (-90º, 90º)
			// From 3π/2 to 5π/2 the sine rises from -1 to 1, so sin(time)·MaxAngle equals
			// bodyAngle; a rotation of 0 gives lerp 0.5 and time 2π.
			time = Mathf.Lerp(3 * Mathf.PI / 2, 5 * Mathf.PI / 2, lerp);
		}

		private void FixedUpdate()
		{
			float angle = Mathf.Sin(time) * MaxAngle;
			pendulumBody.SetRotation(angle);

			time += Time.fixedDeltaTime * Velocity;
			
			CheckPendulumSound();
		}

		private void CheckPendulumSound()
		{
			// Sound plays only within one degree of vertical; the finished check stops the several
			// fixed steps spent there from starting overlapping plays.
			if (Mathf.Abs(pendulumBody.rotation) > 1) return;

			if (soundInstance == null)
			{
				soundInstance = soundReference.PlaySound(transform);
				return;
			}

			if (soundInstance.SoundFinished())
			{
				soundInstance = soundReference.PlaySound(transform);
			}
		}
	}
}
