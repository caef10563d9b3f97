/*
 * Lists alchemy crafts in two forms: default recipes, each a potion result with its ingredients,
 * and note-backed recipes that pair a note item with such a craft. Both properties return the
 * serialized lists themselves, so callers that modify them change the asset's data in memory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Global/Alchemy",
        fileName = nameof(AlchemySettings))]
    public class AlchemySettings : ScriptableObject
    {
        [SerializeField]
        private List<AlchemyCraft> defaultRecipes;
        [SerializeField]
        private List<AlchemyRecipe> alchemyRecipes;

        public List<AlchemyCraft> DefaultRecipes => defaultRecipes;
        public List<AlchemyRecipe> AlchemyRecipes => alchemyRecipes;
    }

    [Serializable]
    public class AlchemyRecipe
    {
        public NoteItemData recipe;

        [CustomBox(false)]
        public AlchemyCraft alchemyCraft;
    }

    [Serializable]
    public class AlchemyCraft
    {
        public PotionItemData recipeResult;
        public CraftIngredientsData craftIngredients;
    }
}
