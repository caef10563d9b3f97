/*
 * Item list row that, after the base ListItem setup, shows the item's icon sprite and name;
 * InventoryScreen uses it for relics.
 */
using Eltato.Data;
using TMPro;
using UnityEngine;
using Image = UnityEngine.UI.Image;

namespace Eltato.UI.Gameplay
{
    public class ListBasicItem : ListItem<ListBasicItem, ItemData>
    {
        [SerializeField] private Image icon;
        [SerializeField] private TextMeshProUGUI itemName;

        public override void Setup(IListController<ListBasicItem> controller, ItemData item, AutoScroll autoScroll)
        {
            base.Setup(controller, item, autoScroll);

            icon.sprite = item.IconSprite;
            itemName.text = item.ItemName;
        }
    }
}
