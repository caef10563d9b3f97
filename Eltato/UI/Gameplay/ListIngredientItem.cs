using Eltato.Data;
using Eltato.Shared.ExtensionMethods;
using TMPro;
using UnityEngine;
using Image = UnityEngine.UI.Image;

namespace Eltato.UI.Gameplay
{
    /// <summary>
    /// Recipe ingredient row showing owned versus required quantity, tinted with the negative
    /// colour when the player has too few.
    /// </summary>
    public class ListIngredientItem : MonoBehaviour
    {
        [SerializeField] private Image icon;
        [SerializeField] private TextMeshProUGUI itemName;
        [SerializeField] private TextMeshProUGUI quantity;
        
        private UISettings UISettings => GameSettings.UI;

        private int initialQuantity;
        private int playerQuantity;

        public void Setup(CraftIngredient item, int playerQuantity, bool includeName = false)
        {
            icon.sprite = item.craftItem.IconSprite;
            initialQuantity = item.quantity;
            this.playerQuantity = playerQuantity;

            string itemNameString = item.craftItem.ItemName;
            // Shown as owned/required, for example 2/5 when the player holds 2 of 5 needed.
            string playerQuantityString = $"{playerQuantity}/{initialQuantity}";
            
            if (playerQuantity < item.quantity)
            {
                playerQuantityString = playerQuantityString.AddRichTextColor(UISettings.NegativeAttributeColor);
                itemNameString = itemNameString.AddRichTextColor(UISettings.NegativeAttributeColor);
            }

            // The name text is written only when includeName is true.
            if (includeName)
            {
                itemName.text = itemNameString;
            }
            
            quantity.text = playerQuantityString;
        }

        /// <summary>
        /// The order here is owned/required, as in Setup; with 5 required, 3 crafts and 2
        /// owned this shows 2/15.
        /// </summary>
        public void MultiplyQuantity(int times)
        {
            int requiredQuantity = initialQuantity * times;
            string playerQuantityString = $"{playerQuantity}/{requiredQuantity}";
            if (playerQuantity < requiredQuantity)
            {
                playerQuantityString = playerQuantityString.AddRichTextColor(UISettings.NegativeAttributeColor);
            }
            quantity.text = playerQuantityString;
        }
    }
}
