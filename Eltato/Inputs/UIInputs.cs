/*
 * The menus' inputs: submit (pressed and released), cancel, extra, pause, map, switch weapon,
 * navigation (each non-zero direction) and the held cutscene skip (true on press, false on release).
 */
using System;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Eltato.Inputs
{
    public class UIInputs : InputHandler
    {
        private readonly InputAction navigate;
        private int lastActionFrame = -1;

        public event Action OnSubmitPressed;
        public event Action OnSubmitReleased;
        public event Action OnCancel;
        public event Action OnExtra;
        public event Action OnPause;
        public event Action OnMap;
        public event Action OnSwitchWeapon;
        public event Action<Vector2> OnMove;
        public event Action<bool> OnSkipCutscene;

        public UIInputs(bool active) : base(active)
        {
            Listen("UI/Submit", action => Raise(action.IsPressed() ? OnSubmitPressed : OnSubmitReleased));
            ListenPressed("UI/Cancel", () => Raise(OnCancel));
            ListenPressed("UI/Extra", () => Raise(OnExtra));
            ListenPressed("UI/Pause", () => Raise(OnPause));
            ListenPressed("UI/Map", () => Raise(OnMap));
            ListenPressed("UI/SwitchWeapon", () => Raise(OnSwitchWeapon));
            Listen("UI/SkipCutscene", action => Raise(() => OnSkipCutscene?.Invoke(action.IsPressed())));
            navigate = Listen("UI/Navigate", action =>
            {
                if (action.value != Vector2.zero) Raise(() => OnMove?.Invoke(action.value));
            });
        }

        public Vector2 Direction => ValueOf(navigate);

        /// <summary>False in the frame of the last action raised, so at most one action a frame gets through to a caller that asks.</summary>
        public bool AfterActionFrame => Time.frameCount > lastActionFrame;

        private void Raise(Action uiEvent)
        {
            uiEvent?.Invoke();
            lastActionFrame = Time.frameCount;
        }
    }
}
