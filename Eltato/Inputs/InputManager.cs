/*
 * Knows the device the player used last, so the UI can pick keyboard or gamepad behaviour.
 */
using UnityEngine.InputSystem;

namespace Eltato.Inputs
{
    public static class InputManager
    {
        public static DeviceController CurrentDevice { get; private set; } = DeviceController.Keyboard;

        public static void SetDevice(InputDevice device)
        {
            CurrentDevice = device is Gamepad ? DeviceController.Gamepad : DeviceController.Keyboard;
        }
    }
}
