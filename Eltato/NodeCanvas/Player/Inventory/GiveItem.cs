/*
 * Action task that adds one of the chosen item to the player inventory, plays the collect sound
 * and, for non-relic items, requests a popup message; it keeps running until the popup raises
 * OnClose.
 */
using Eltato.Data;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Eltato.Player.References;
using Eltato.UI;

namespace Eltato.NodeCanvas.Player.Inventory
{
    [Category("Eltato/Player/Inventory")]
    [Description("Add an item to the player inventory.")]
    public class GiveItem : ActionTask
    {
        [RequiredField]
        public BBParameter<ItemData> item;
        protected override string info => $"{name}: {item}";

        protected override void OnExecute()
        {
            // The handler is attached before anything else and detached in OnStop, so it lives
            // only while this task runs; for relics no message is requested here, so completion
            // waits on the popup closing by other means.
            UIManager.FullPopup.OnClose += OnClose;
            PlayerReference.Inventory.AddItem(item.value, 1);

            UIManager.FullPopup.CollectItemSFX();

            if (item.value is not RelicItemData)
            {
                UIManager.FullPopup.RequestMessage(item.value);
            }
        }

        protected override void OnStop()
        {
            UIManager.FullPopup.OnClose -= OnClose;
        }

        private void OnClose()
        {
            EndAction(true);
        }
    }
}
