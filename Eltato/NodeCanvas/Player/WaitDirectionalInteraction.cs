/*
 * Action task that enables directional interaction on a DirectionalInteractable agent and waits
 * until the player picks a direction, which is written to the blackboard before succeeding. While
 * waiting, a coroutine polls the direction filter every fixed update and, when the blackboard
 * value changes, re-registers the interaction with the new filter. OnStop halts that coroutine and
 * disables interaction on the agent.
 */
using System.Collections;
using Eltato.Player;
using Eltato.Shared.NodeCanvas;
using Eltato.SceneObjects;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using HeaderAttribute = ParadoxNotion.Design.HeaderAttribute;

namespace Eltato.NodeCanvas.Player
{
    [Category("Eltato/Player/Interactions")]
    [Description("Wait until the player interacted with directions")]
    public class WaitDirectionalInteraction : ActionTask<DirectionalInteractable>
    {
        [Header("Parameters")]
        public BBParameter<bool> lockPlayerInput = true;
        public BBParameter<DirectionFilter> directionFilter;

        [Header("Out")]
        public BBParameter<Vector2> outputDirection;

        /// <summary>
        /// Handle kept so OnStop can stop the polling coroutine started in OnExecute.
        /// </summary>
        Coroutine checkCoroutine;

        protected override void OnExecute()
        {
            checkCoroutine = StartCoroutine(CheckForFilterChange());
            agent.EnableInteraction(OnInteract, directionFilter.value, lockPlayerInput.value);
        }

        protected override void OnStop()
        {
            StopCoroutine(checkCoroutine);
            agent.DisableInteraction();
        }

        private void OnInteract(Vector2 direction)
        {
            outputDirection.value = direction;
            EndAction(true);
        }

        private IEnumerator CheckForFilterChange()
        {
            WaitForFixedUpdate waitForFixedUpdate = new WaitForFixedUpdate();
            DirectionFilter initialFilter = directionFilter.value;

            while (true)
            {
                while(directionFilter.value == initialFilter)
                {
                    yield return waitForFixedUpdate;
                }

                // Disabling first lets the fresh registration with the new filter replace the old
                // one, and the baseline then moves to the new value.
                agent.DisableInteraction();
                agent.EnableInteraction(OnInteract, directionFilter.value, lockPlayerInput.value);
                initialFilter = directionFilter.value;
            }
        }   
    }
}
