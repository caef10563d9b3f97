/*
 * Action task run on an Interactable agent that tells it the interaction is over, so a later
 * interaction can start, and then succeeds immediately.
 */
using Eltato.Player;
using Eltato.NodeCanvas;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using Eltato.SceneObjects;

namespace Eltato.NodeCanvas.Player
{
    [Category("Eltato/Player/Interactions")]
    [Description("Ends the interaction, enabling for the next interaction")]
    public class InteractionEnd : ActionTask<Interactable>
    {
        protected override void OnExecute()
        {
            agent.InteractionEnd();
            EndAction(true);
        }
    }
}
