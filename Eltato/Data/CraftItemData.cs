/*
 * Makes crafting materials stackable items whose limit comes from global item settings.
 */
using UnityEngine;

namespace Eltato.Data
{
	[CreateAssetMenu(menuName = "Scriptable Objects/Items/Inventory/Craft", fileName = "NewCraftItemData")]
	public class CraftItemData : BasicItemData, IQuantifiable
	{
		public Vector2Int Limit => GameSettings.Item.CraftingLimit;
	}
}
