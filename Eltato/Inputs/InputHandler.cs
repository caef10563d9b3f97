/*
 * Base of the game's input groups. A group listens to named actions of the input system and raises
 * its own events only while it is active and not disposed; Dispose also stops listening for good.
 * Every change of a listened action, heard or not, tells InputManager which device is in use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Eltato.Inputs
{
    public abstract class InputHandler : IDisposable
    {
        private readonly List<Action> stopListening = new List<Action>();
        private bool active;
        private bool disposed;

        protected InputHandler(bool active)
        {
            this.active = active;
        }

        protected virtual bool Listening => active && !disposed;

        public void SetActive(bool active = true) => this.active = active;

        public void Dispose()
        {
            disposed = true;
            foreach (Action stop in stopListening) stop();
            stopListening.Clear();
        }

        /// <summary>Calls raise with the action on each of its changes heard while listening.</summary>
        protected InputAction Listen(string actionName, Action<InputAction> raise)
        {
            InputAction action = InputSystem.FindAction(actionName);
            Action<InputAction> onChanged = changed =>
            {
                InputManager.SetDevice(changed.activeDevice);
                if (Listening) raise(changed);
            };
            action.changed += onChanged;
            stopListening.Add(() => action.changed -= onChanged);
            return action;
        }

        /// <summary>Calls raise each time the action is pressed while listening.</summary>
        protected InputAction ListenPressed(string actionName, Action raise)
            => Listen(actionName, action => { if (action.IsPressed()) raise(); });

        protected bool IsPressed(InputAction action) => Listening && action.IsPressed();

        protected Vector2 ValueOf(InputAction action) => Listening ? action.value : Vector2.zero;
    }
}
