/*
 * Closes the dialogue box and keeps the node running until DialogueManager raises
 * OnDialogueClosed. Subscribing before the close request means the handler is attached even if
 * that request raises the event immediately.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using Eltato.UI;
using Eltato.Shared;

namespace Eltato.NodeCanvas.UI
{
    [Category("Eltato/Dialogue")]
    [Description("Close the dialogue box")]
    public class CloseDialogue : ActionTask
    {
        protected override void OnExecute()
        {
            DialogueManager.OnDialogueClosed += OnDialogueClosed;
            Singleton<DialogueManager>.Instance.CloseDialogueBox();
        }

        private void OnDialogueClosed()
        {
            // Unsubscribing first keeps this node from ending again on a later close, because the
            // event is static.
            DialogueManager.OnDialogueClosed -= OnDialogueClosed;
            EndAction(true);
        }
    }
}
