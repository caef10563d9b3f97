/*
 * Makes arrows a stackable consumable whose limit comes from global item settings, with a
 * projectile prefab and damage.
 */
using Eltato.BattleSystem;
using Eltato.Projectiles;
using UnityEngine;

namespace Eltato.Data
{
	[CreateAssetMenu(menuName = "Scriptable Objects/Items/Inventory/Arrow", fileName = "NewArrowItemData")]
	public class ArrowItemData : ConsumableItemData
	{
		public override EquipmentType EquipmentType => EquipmentType.Arrow;
		public override Vector2Int Limit => GameSettings.Item.ArrowsLimit;
		/// <summary>
		/// Counts either equipment effects or on-hit effects carried by the arrow's damage.
		/// </summary>
		public override bool HasSpecialEffect => EquipmentEffects.Count > 0 || damage.HitEffects.Count != 0;

		[SerializeField] public ArrowProjectile prefab;
		[SerializeField] private DamageData damage;
		
		public DamageData Damage => damage;
	}
}
