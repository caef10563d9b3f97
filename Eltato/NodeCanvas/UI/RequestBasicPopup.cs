/*
 * Asks a yes/no question in the small popup and stores the answer in a blackboard bool. The action
 * keeps running after OnExecute until the popup calls OnAnswer.
 */
using I2.Loc;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using Eltato.UI;

namespace Eltato.NodeCanvas.UI
{
    [System.Serializable]
    public class RequestBasicPopupConfig
    {
        public LocalizedString question;
    }

    [Category("Eltato/UI")]
    [Description("Show a Popup with custom question")]
    public class RequestBasicPopup : ActionTask
    {
        [Eltato.Shared.NodeCanvas.OdinTree]
        public RequestBasicPopupConfig requestBasicPopupConfig = new RequestBasicPopupConfig();

        [Header("In")]
        public BBParameter<bool> startConfirming = true;

        [Header("Out")]
        public BBParameter<bool> result;

        protected override string info => $"Basic Popup: <b>{requestBasicPopupConfig.question}</b>";

        protected override void OnExecute()
        {
            // The startConfirming value is read when the node runs, not when it is set up.
            UIManager.SmallPopup.RequestQuestion(requestBasicPopupConfig.question, OnAnswer, startConfirming.value);
        }

        /// <summary>
        /// Success is reported for either answer, so a graph must branch on result rather than on
        /// the node's outcome.
        /// </summary>
        private void OnAnswer(bool result)
        {
            this.result.value = result;
            EndAction(true);
        }
    }
}
