/*
 * Shop list row showing an item's name, icon, a default quantity of 1 and a price. The price turns
 * to the negative color when the gold from UpdatePlayerGold is below the price from SetPrice.
 * SelectQuantity opens a number navigator bounded by stock space and affordability, and the chosen
 * value is handed to the ShopScreen controller.
 */
using Eltato.Data;
using Eltato.Player.References;
using Eltato.UIElements;
using TMPro;
using UnityEngine;
using Image = UnityEngine.UI.Image;

namespace Eltato.UI.Gameplay
{
    public class ListShopItem : ListItem<ListShopItem, ItemPrice>
    {
        [SerializeField] private Image icon;
        [SerializeField] private TextMeshProUGUI itemName;
        [SerializeField] private TextMeshProUGUI quantity;
        [SerializeField] private TextMeshProUGUI price;

        [SerializeField] private NavigatorInt navigator;
        
        private InventoryController Inventory => PlayerReference.Inventory;
        private UISettings Settings => GameSettings.UI;

        private int itemPrice;
        private int playerGold;

        private const string DefaultQuantity = "1";

        public override void Setup(IListController<ListShopItem> controller, ItemPrice item, AutoScroll autoScroll)
        {
            base.Setup(controller, item, autoScroll);

            itemName.text = item.item.ItemName;
            icon.sprite = item.item.IconSprite;

            quantity.text = DefaultQuantity;
        }

        public void SetPrice(int priceValue)
        {
            itemPrice = priceValue;
            this.price.text = priceValue.ToString();
        }

        /// <summary>
        /// Compares against the price last given to SetPrice, so SetPrice must run first for the
        /// color to be right.
        /// </summary>
        public void UpdatePlayerGold(int gold)
        {
            playerGold = gold;

            if (playerGold >= itemPrice)
            {
                price.color = Color.white;
            }
            else
            {
                price.color = Settings.NegativeAttributeColor;
            }
        }

        public void SelectQuantity()
        {
            int stock = Inventory.GetAvailableStockSpace(Item.item);

            // Example: stock space 10, price 30 and gold 100 give 100 / 30 = 3, so the range is 1
            // to 3; with space of 1 or less, or a price of 0, the space is used unchanged.
            if (stock > 1 && Item.price > 0)
            {
                int gold = playerGold / Item.price;

                if (gold < stock)
                {
                    stock = gold;
                }
            }
            
            navigator.Init(new Vector2Int(1, stock));
            navigator.Select();
        }

        /// <summary>
        /// The controller must be a ShopScreen; for any other type the as-cast yields null.
        /// </summary>
        public void OnNavigatorSubmit(int value)
        {
            (listController as ShopScreen).SubmitMultipleItems(this, value);
        }
    }
}
