/*
 * Describes a crafting bundle as a list of material items, each paired with a count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Eltato.Data
{
	[CreateAssetMenu(menuName = "Scriptable Objects/Items/Craft Ingredients", fileName = "NewCraftIngredients")]
	public class CraftIngredientsData : ScriptableObject, IEditableAsset
	{
		public List<CraftIngredient> ingredients;
	}

	[Serializable]
	public class CraftIngredient
	{
		public CraftItemData craftItem;
		/// <summary>
		/// The inspector keeps each count between 1 and 99; assignments made in code are not
		/// limited.
		/// </summary>
		[Range(1, 99)]
		public int quantity = 1;
	}
}
