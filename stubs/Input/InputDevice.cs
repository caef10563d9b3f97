// Stand-in for the Unity engine's input system, written for this project: the kinds of device an
// input comes from.
namespace UnityEngine.InputSystem
{
    public abstract class InputDevice { }

    public class Keyboard : InputDevice
    {
        public static Keyboard current { get; } = new Keyboard();
    }

    public class Gamepad : InputDevice
    {
        public static Gamepad current { get; } = new Gamepad();
    }
}
