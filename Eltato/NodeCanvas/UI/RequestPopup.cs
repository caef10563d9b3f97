/*
 * Shows a small popup with a custom question and custom confirm and deny labels, then writes the
 * player's choice to a blackboard bool. All four request fields are filled from the config, plus
 * OnAnswer as the callback. The node stays running until that callback arrives.
 */
using I2.Loc;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using Eltato.UI;

namespace Eltato.NodeCanvas.UI
{
    [System.Serializable]
    public class RequestPopupConfig
    {
        public LocalizedString question;
        public LocalizedString confirm;
        public LocalizedString deny;
    }

    [Category("Eltato/UI")]
    [Description("Show a Popup with custom question, confirm and deny")]
    public class RequestPopup : ActionTask
    {
        [Header("In")]
        [Eltato.Shared.NodeCanvas.OdinTree]
        public RequestPopupConfig requestPopupConfig = new RequestPopupConfig();

        [Header("Out")]
        public BBParameter<bool> result;

        protected override string info => $"Popup: {requestPopupConfig.question}";

        protected override void OnExecute()
        {
            var popupRequest = new PopupRequest
            {
                callback = OnAnswer,
                title = requestPopupConfig.question,
                confirm = requestPopupConfig.confirm,
                deny = requestPopupConfig.deny,
                startConfirming = true
            };
            UIManager.SmallPopup.RequestQuestion(popupRequest);
        }

        private void OnAnswer(bool result)
        {
            // True or false both end the action with success; the choice is only visible through
            // result.
            this.result.value = result;
            EndAction(true);
        }
    }
}
