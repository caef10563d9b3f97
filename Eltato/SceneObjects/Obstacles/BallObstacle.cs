/*
 * Sets the ball's speed and its hit box damage from the shared scene-object settings when it
 * wakes.
 */
using UnityEngine;
using Eltato.BattleSystem;
using Eltato.Data;

namespace Eltato.SceneObjects.Obstacles
{
	public class BallObstacle : MonoBehaviour
	{
		[SerializeField] private HitBox hitBox;
		
		[HideInInspector] public float velocity;

		private void Awake()
		{
			velocity = GameSettings.SceneObjects.BallVelocity;
			hitBox.SetDamage(GameSettings.SceneObjects.BallDamage, false);
		}
	}
}
