// Stand-in for the Unity engine's input system, written for this project: a named action that the
// host presses, releases or sets to a value; each change is raised to the subscribers of changed.
using System;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        private bool pressed;

        public InputAction(string name)
        {
            this.name = name;
        }

        public string name { get; }

        /// <summary>The direction or axis value last set; zero until set.</summary>
        public Vector2 value { get; private set; }

        /// <summary>The device of the last change.</summary>
        public InputDevice activeDevice { get; private set; } = Keyboard.current;

        public event Action<InputAction> changed;

        public bool IsPressed() => pressed;

        public void Press(InputDevice device = null) => Change(true, value, device);

        public void Release(InputDevice device = null) => Change(false, value, device);

        public void Set(Vector2 value, InputDevice device = null) => Change(pressed, value, device);

        private void Change(bool pressed, Vector2 value, InputDevice device)
        {
            this.pressed = pressed;
            this.value = value;
            activeDevice = device ?? Keyboard.current;
            changed?.Invoke(this);
        }
    }
}
