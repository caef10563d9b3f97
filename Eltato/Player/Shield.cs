/*
 * Turns the hero's shield colliders on or off by shield type and passes any hit they take to the
 * player controller as a block.
 */
using Eltato.BattleSystem;
using Eltato.Data;
using System;
using UnityEngine;

namespace Eltato.Player
{
	public class Shield : MonoBehaviour, IHittable, IBattleEntity
	{
		public event Action<DamageInfo> OnTakeDamage;

		[SerializeField] private PlayerController playerController;
		[SerializeField] private GameObject smallShieldCollider;
		[SerializeField] private GameObject largeShieldCollider;

		public Transform Pivot => playerController.Pivot;

		public Transform Center => playerController.Center;

		public void Active(bool active, ShieldType shieldType)
		{
			// Normal and Flying share the small collider and GiantCrus uses the large one. Any
			// other type, or active set to false, turns both off.
			smallShieldCollider.SetActive(((shieldType == ShieldType.Small) || (shieldType == ShieldType.Small)) && active);
			largeShieldCollider.SetActive((shieldType == ShieldType.Large) && active);
		}

		public void TakeDamage(Damage damage)
		{
			playerController.BlockDamage(damage);
		}
	}
}
