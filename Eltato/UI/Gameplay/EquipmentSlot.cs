/*
 * Slot button on the equipment screen that shows the item it was last given and forwards focus and
 * submit, with its slot type, to the EquipmentScreen passed to Init. Init must run before OnSubmit
 * or OnSelect, since both call that screen.
 */
using I2.Loc;
using Eltato.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Eltato.Player.References.ItemExtensions;

namespace Eltato.UI.Gameplay
{
    public class EquipmentSlot : MonoBehaviour
    {
        [SerializeField] private Button button = null;
        [SerializeField] private Image itemIcon = null;
        [SerializeField] private TextMeshProUGUI itemName = null;

        [SerializeField] private Localize localize = null;
        [SerializeField] private LocalizedString slotTypeName = null;

        /// <summary>
        /// Null when the slot is empty; passed to the screen on selection.
        /// </summary>
        public EquipmentItemData EquipmentItem { get; private set; }

        private EquipmentScreen equipmentScreen;
        private SlotType slotType;

        public void Init(EquipmentScreen controller, SlotType slot)
        {
            equipmentScreen = controller;
            slotType = slot;

            localize.SetTerm(slotTypeName.mTerm);
        }

        public void UpdateDisplay(EquipmentItemData data)
        {
            EquipmentItem = data;
            if (EquipmentItem == null)
            {
                itemName.text = string.Empty;
                itemIcon.sprite = null;
                // A clear color hides the icon image while there is no sprite.
                itemIcon.color = Color.clear;
            }
            else
            {
                itemName.text = EquipmentItem.ItemName;
                itemIcon.sprite = EquipmentItem.IconSprite;
                itemIcon.color = Color.white;
            }
        }

        public void OnSubmit()
        {
            equipmentScreen.SubmitSlot(slotType, slotTypeName);
        }

        public void OnSelect()
        {
            equipmentScreen.SelectSlot(EquipmentItem, slotType);
        }

        /// <summary>
        /// Moves UI focus and also notifies the screen directly, so the info panel updates in the
        /// same call.
        /// </summary>
        public void Select()
        {
            button.Select();
            OnSelect();
        }

        public void SetInteractable(bool active)
        {
            button.interactable = active;
        }
    }
}
