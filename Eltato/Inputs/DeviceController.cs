/*
 * The kinds of device the player plays with.
 */
namespace Eltato.Inputs
{
    public enum DeviceController
    {
        Keyboard,
        Gamepad
    }
}
