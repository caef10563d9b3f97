/*
 * Fills one pooled recipe row in a list with the icon and name of the item the recipe produces.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Eltato.Data;
using Eltato.UI;

namespace Eltato.UI
{
    public class ListRecipeItem : ListItem<ListRecipeItem, AlchemyCraft>
    {
        [SerializeField] private Image icon = null;
        [SerializeField] private TextMeshProUGUI itemName = null;

        /// <summary>
        /// The base Setup runs first, then the row takes the result item's icon sprite and name.
        /// </summary>
        public override void Setup(IListController<ListRecipeItem> controller, AlchemyCraft item, AutoScroll autoScroll)
        {
            base.Setup(controller, item, autoScroll);

            icon.sprite = item.recipeResult.IconSprite;
            itemName.text = item.recipeResult.ItemName;
        }
    }
}
