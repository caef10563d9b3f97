/*
 * One save slot entry: it stores its slot index and slot data, and it forwards select, confirm,
 * cancel and extra-button input to the SaveUI that set it up. Init must run before any input
 * arrives, since every handler uses saveController.
 */
using Eltato.Audio;
using Eltato.Inputs;
using Eltato.Shared;
using Eltato.Data;
using Eltato.Player.References;
using UnityEngine;
using UnityEngine.UI;

namespace Eltato.UI
{
    public class SaveButton : MonoBehaviour, IExtraButtonHandler
    {
        [Header("Save Button")]
        [SerializeField] private Button button;
        [SerializeField] private Image areaIcon;

        private SaveUI saveController;
        private GameSlotData gameSlotData;
        private int slotIndex;

        public void Init(SaveUI controller, int slotIndex)
        {
            saveController = controller;
            this.slotIndex = slotIndex;
        }

        public void LoadButton(GameSlotData data, Sprite area)
        {
            gameSlotData = data;
            areaIcon.sprite = area;
        }

        public void Select()
        {
            button.Select();
        }

        public void OnConfirm()
        {
            saveController.RequestSubmit();
        }

        public void OnCancel()
        {
            saveController.CloseSaveUI();
        }

        /// <summary>
        /// Selecting makes this slot SaveUI's current slot, which later submit and delete requests
        /// act on; gameSlotData is null for an empty slot.
        /// </summary>
        public void OnSelect()
        {
            saveController.DisplaySlotDetails(gameSlotData, slotIndex);
        }

        public void OnExtraButton()
        {
            saveController.RequestDeleteSlot();
        }
    }
}
