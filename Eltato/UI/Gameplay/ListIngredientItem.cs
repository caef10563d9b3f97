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
            
            if (playerQuantity < item.quantity)
            {
                itemNameString = itemNameString.AddRichTextColor(UISettings.NegativeAttributeColor);
            }

            // The name text is written only when includeName is true.
            if (includeName)
            {
                itemName.text = itemNameString;
            }
            
            ShowQuantity(initialQuantity);
        }

        /// <summary>
        /// The quantity needed for several crafts; with 5 required, 3 crafts and 2 owned this
        /// shows 2/15.
        /// </summary>
        public void MultiplyQuantity(int times)
        {
            ShowQuantity(initialQuantity * times);
        }

        /// <summary>
        /// Shown as owned/required, for example 2/5 when the player holds 2 of 5 needed, and tinted
        /// when the player has too few.
        /// </summary>
        private void ShowQuantity(int requiredQuantity)
        {
            string playerQuantityString = $"{playerQuantity}/{requiredQuantity}";
            if (playerQuantity < requiredQuantity)
            {
                playerQuantityString = playerQuantityString.AddRichTextColor(UISettings.NegativeAttributeColor);
            }
            quantity.text = playerQuantityString;
        }
    }
}
