/*
 * Shows a small popup that asks a question alongside a price, waits for the player's answer, and
 * writes it to a blackboard bool. The question comes from the config shared with the basic popup.
 */
using I2.Loc;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using Eltato.UI;

namespace Eltato.NodeCanvas.UI
{
    [Category("Eltato/UI")]
    [Description("Show a Popup with custom question and showing a price")]
    public class RequestPricePopup : ActionTask
    {
        [Eltato.Shared.NodeCanvas.OdinTree]
        public RequestBasicPopupConfig requestBasicPopupConfig = new RequestBasicPopupConfig();
        
        public BBParameter<int> price;

        [Header("In")]
        public BBParameter<bool> startConfirming = true;

        [Header("Out")]
        public BBParameter<bool> result;

        protected override string info => $"Price Popup: <b>{requestBasicPopupConfig.question}</b>";

        protected override void OnExecute()
        {
            // Price and startConfirming are read from the blackboard at the moment the node runs.
            UIManager.SmallPopup.RequestPriceQuestion(requestBasicPopupConfig.question, OnAnswer, price.value, startConfirming.value);
        }

        private void OnAnswer(bool result)
        {
            // Either answer counts as success for the node.
            this.result.value = result;
            EndAction(true);
        }
    }
}
