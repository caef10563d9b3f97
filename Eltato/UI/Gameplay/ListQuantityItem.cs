/*
 * Item list row with an icon, a name and a quantity label; Setup fills the icon and name after the
 * base ListItem setup.
 */
using Eltato.Data;
using TMPro;
using UnityEngine;
using Image = UnityEngine.UI.Image;

namespace Eltato.UI.Gameplay
{
    public class ListQuantityItem : ListItem<ListQuantityItem, ItemData>
    {
        [SerializeField] private Image icon;
        [SerializeField] private TextMeshProUGUI itemName;
        [SerializeField] private TextMeshProUGUI quantity;

        public override void Setup(IListController<ListQuantityItem> controller, ItemData item, AutoScroll autoScroll)
        {
            base.Setup(controller, item, autoScroll);

            icon.sprite = item.IconSprite;
            itemName.text = item.ItemName;
        }

        /// <summary>
        /// Kept apart from Setup; InventoryScreen calls it right after Setup with the owned count.
        /// </summary>
        public void SetQuantity(int count)
        {
            quantity.text = count.ToString();
        }
    }
}
