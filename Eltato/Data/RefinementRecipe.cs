/*
 * Holds the ordered ingredient bundles for refining an item and gives indexed access to them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Eltato.Data
{
	[Serializable]
	public class RefinementRecipe
	{
		public List<CraftIngredientsData> refinementIngredients = new();
		
		private const int MaxRefinement = 5;

		private void AddRecipe()
		{
			// Caps the list at four entries; at the cap it logs and adds nothing, otherwise it
			// appends an empty slot.
			if (refinementIngredients.Count >= 4)
			{
				Debug.Log("The refinement list has already reached the limit");
				return;
			}
			
			refinementIngredients.Add(null);
		}

		public CraftIngredientsData this[int index]
		{
			get => refinementIngredients[index];
			set => refinementIngredients[index] = value;
		}
	}
}
