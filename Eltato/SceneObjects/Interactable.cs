/*
 * Shows an interaction prompt and listens for the interact input while interaction is enabled and
 * the trigger holds colliders. Colliders are added to and removed from a ModifiersList, and its
 * Active state decides whether the player counts as inside. EnableInteraction stores the callback
 * and whether to lock player input. OnInteract then hides the prompt, runs the callback and
 * optionally locks player input, which InteractionEnd releases. The player-death event disables
 * interaction.
 */
using System;

using Eltato.Inputs;
using Eltato.Player.References;
using Eltato.Shared;

using UnityEngine;

namespace Eltato.SceneObjects
{
    public class Interactable : MonoBehaviour
    {
        [Header("Interactable")] 
        [SerializeField]
        protected GameObject interactableIcon;

        [SerializeField]
        protected GameEvent onPlayerDeath;

        protected SceneObjectsInput sceneObjectsInput;

        private Action interactCallback;

        private ModifiersList<Collider2D> playerColliders = new ModifiersList<Collider2D>();

        /// <summary>
        /// Each EnableInteraction call replaces this value, and InteractionEnd reads it to decide
        /// whether to hand input back.
        /// </summary>
        private bool lockPlayerInput = true;
        private bool interactionActive;

        private bool PlayerInsideTrigger => playerColliders.Active;

        protected virtual void Awake()
        {
            sceneObjectsInput = new SceneObjectsInput(false);
                
            sceneObjectsInput.OnInteract += OnInteract;
            onPlayerDeath += DisableInput;

            interactableIcon.SetActive(false);
        }

        protected virtual void OnDestroy()
        {
            onPlayerDeath -= DisableInput;

            // Disposing the input and calling InteractionEnd releases any player-input lock held
            // if the object is destroyed mid-interaction.
            sceneObjectsInput.Dispose();
            
            InteractionEnd();
        }

        public void EnableInteraction(Action onInteract, bool disablePlayerInput = true)
        {
            interactionActive = true;
            interactCallback = onInteract;
            lockPlayerInput = disablePlayerInput;

            // If a collider is already inside, the prompt and input appear at once instead of
            // waiting for the next trigger entry.
            if (PlayerInsideTrigger)
            {
                interactableIcon.SetActive(true);
                sceneObjectsInput.SetActive(true);
            }
        }

        public void DisableInteraction()
        {
            interactionActive = false;
            interactableIcon.SetActive(false);
            sceneObjectsInput.SetActive(false);
        }

        protected void OnInteract()
        {
            // Input arriving while player input is off is ignored.
            if (PlayerReference.InputActive == false)
            {
                return;
            }

            // Disabling before the callback means a callback that re-enables interaction is not
            // undone afterwards.
            DisableInteraction();
            interactCallback();

            if (lockPlayerInput)
            {
                PlayerReference.SetActivePlayerInput(false, this);
            }
        }

        public void InteractionEnd()
        {
            if (lockPlayerInput)
            {
                PlayerReference.SetActivePlayerInput(true, this);
            }
        }
        
        public void OnTriggerEnter2D(Collider2D other)
        {
            // Any collider counts here, with no layer or tag check.
            playerColliders.AddModifier(other);
                
            if (interactionActive)
            {
                interactableIcon.SetActive(true);
                sceneObjectsInput.SetActive(true);
            }
        }
            
        public void OnTriggerExit2D(Collider2D other)
        {
            playerColliders.RemoveModifier(other);

            // The prompt hides only once the last collider has left.
            if (interactionActive && PlayerInsideTrigger == false)
            {
                interactableIcon.SetActive(false);
                sceneObjectsInput.SetActive(false);
            }
        }

        /// <summary>
        /// Runs on the player-death event.
        /// </summary>
        protected void DisableInput()
        {
            DisableInteraction();
            sceneObjectsInput.SetActive(false);
        }
    }
}
