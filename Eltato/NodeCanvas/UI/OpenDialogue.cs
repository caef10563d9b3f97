/*
 * Opens the dialogue box and keeps the node running until DialogueManager raises OnDialogueOpen.
 * The handler is attached before the open request, so an event raised during that request still
 * ends the action.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using Eltato.UI;
using Eltato.Shared;

namespace Eltato.NodeCanvas.UI
{
    [Category("Eltato/Dialogue")]
    [Description("Open the dialogue box and set the dialogue parameters")]
    public class OpenDialogue : ActionTask
    {
        protected override void OnExecute()
        {
            DialogueManager.OnDialogueOpen += OnDialogueStarted;
            Singleton<DialogueManager>.Instance.OpenDialogueBox();
        }

        private void OnDialogueStarted()
        {
            // The event is static, so the handler removes itself to avoid ending on a later open.
            DialogueManager.OnDialogueOpen -= OnDialogueStarted;
            EndAction(true);
        }
    }
}
