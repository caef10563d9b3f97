/*
 * Extends the base interactable so the interact input reports a direction. Awake builds its own
 * input and listens for directional interaction instead of the plain interact event.
 * EnableInteraction stores a callback and a DirectionFilter, then reuses the base enable path.
 * Interact zeroes each axis the filter does not allow. If any direction remains, it runs the base
 * OnInteract, which hides the prompt and may lock player input, and then passes the filtered
 * vector to the stored callback.
 */
using System;

using Eltato.Inputs;
using Eltato.Player.References;
using Eltato.SceneObjects;
using Eltato.Shared.NodeCanvas;

using UnityEngine;

namespace Eltato.Player
{
    public class DirectionalInteractable : Interactable
    {
        private Action<Vector2> callback;

        private DirectionFilter currentFilter;

        protected override void Awake()
        {
            sceneObjectsInput = new SceneObjectsInput(false);
            
            sceneObjectsInput.OnDirectionalInteract += Interact;
            onPlayerDeath += DisableInput;

            interactableIcon.SetActive(false);
        }

        protected override void OnDestroy()
        {
            sceneObjectsInput.OnDirectionalInteract -= Interact;
            onPlayerDeath -= DisableInput;
            
            base.OnDestroy();
        }

        public void EnableInteraction(Action<Vector2> onInteract, DirectionFilter filter, bool disablePlayerInput = true)
        {
            callback = onInteract;
            currentFilter = filter;

            // The empty action gives the base OnInteract a non-null callback to run, while the
            // real work goes through callback.
            EnableInteraction(() => { }, disablePlayerInput);
        }

        private void Interact(Vector2 direction)
        {
            if (PlayerReference.InputActive == false)
            {
                return;
            }

            // Example: with only Left and Right in the filter, (0.7, -0.7) loses its y and becomes
            // (0.7, 0), which still triggers, while (0, -1) becomes zero and is ignored.
            if ((direction.y < 0 && currentFilter.HasFlag(DirectionFilter.Down) == false)
                || (direction.y > 0 && currentFilter.HasFlag(DirectionFilter.Up) == false))
            {
                direction.y = 0;
            }

            if ((direction.x < 0 && currentFilter.HasFlag(DirectionFilter.Left) == false)
                || (direction.x > 0 && currentFilter.HasFlag(DirectionFilter.Right) == false))
            {
                direction.x = 0;
            }

            if (direction.sqrMagnitude > 0)
            {
                OnInteract();
                callback.Invoke(direction);
            }
        }
    }
}
