/*
 * Equipment list row that shows the item's icon and name after the base ListItem setup, plus an
 * equipped marker switched by SetEquipped.
 */
using Eltato.Data;
using TMPro;
using UnityEngine;
using Image = UnityEngine.UI.Image;

namespace Eltato.UI.Gameplay
{
    public class ListEquipmentItem : ListItem<ListEquipmentItem, EquipmentItemData>
    {
        [SerializeField] private Image itemIcon;
        [SerializeField] private TextMeshProUGUI itemName;
        [SerializeField] private GameObject equippedIcon;
        
        public override void Setup(IListController<ListEquipmentItem> controller, EquipmentItemData item, AutoScroll autoScroll)
        {
            base.Setup(controller, item, autoScroll);
            
            itemIcon.sprite = item.IconSprite;
            itemName.text = item.ItemName;
        }

        /// <summary>
        /// Prepares a row with no item: base Setup is skipped, only the controller and scroll
        /// fields are assigned, and icon and name keep their current contents.
        /// </summary>
        public void SetupNoneItem(IListController<ListEquipmentItem> controller, AutoScroll autoScroll)
        {
            listController = controller;
            this.autoScroll = autoScroll;
        }

        public void SetEquipped(bool equipped)
        {
            equippedIcon.SetActive(equipped);
        }
    }
}
