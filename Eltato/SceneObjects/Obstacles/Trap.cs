/*
 * A hit box that deals its normal damage but kills outright anything on the insta-kill layer,
 * whether touched by a collider or by particles.
 */
using Eltato.BattleSystem;
using Eltato.Shared.ExtensionMethods;
using UnityEngine;

namespace Eltato.SceneObjects.Obstacles
{
	public class Trap : HitBox
	{
		[SerializeField] private LayerMask instaKillLayer;
		
		protected override void OnTriggerEnter2D(Collider2D collision)
		{
			if (!collision.CompareLayer(instaKillLayer))
			{
				base.OnTriggerEnter2D(collision);
				return;
			}

			KillCollision(collision);
		}

		protected override void OnParticleCollision(GameObject other)
		{
			if (!other.CompareLayer(instaKillLayer))
			{
				base.OnParticleCollision(other);
				return;
			}
			
			Collider2D otherCollider = other.GetComponentInChildren<Collider2D>();
			KillCollision(otherCollider);
		}

		private void KillCollision(Collider2D collision)
		{
			// Only bodies with a rigidbody carrying an IDamageable can be killed; anything else is
			// ignored.
			if (collision.attachedRigidbody == null) return;

			if (!collision.attachedRigidbody.TryGetComponent(out IDamageable damageable)) return;
			
			Transform thisTransform = transform;
			Vector2 closestPoint = collision.ClosestPoint(thisTransform.position);
			// The damage is set to the target's current health, so a target with 35 health
			// receives 35 damage whatever the settings say.
			Damage damage = new Damage(thisTransform, damageable.CurrentHealth);
			damage.AddHitBoxInfo(thisTransform, closestPoint);
			damageable.TakeDamage(damage);
		}
	}
}
