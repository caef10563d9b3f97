/*
 * Action task that enables interaction on an Interactable agent, optionally disabling player
 * input, and succeeds when the agent invokes the callback; OnStop disables the interaction whether
 * the task succeeded or was interrupted.
 */
using Eltato.Player;
using Eltato.NodeCanvas;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Eltato.SceneObjects;

namespace Eltato.NodeCanvas.Player
{
    [Category("Eltato/Player/Interactions")]
    [Description("Wait until the player interacted and active interaction icon")]
    public class WaitInteraction : ActionTask<Interactable>
    {
        public BBParameter<bool> disablePlayerInput = true;

        protected override void OnExecute()
        {
            agent.EnableInteraction(OnInteract, disablePlayerInput.value);
        }

        protected override void OnStop()
        {
            agent.DisableInteraction();
        }

        private void OnInteract()
        {
            EndAction(true);
        }
    }
}
