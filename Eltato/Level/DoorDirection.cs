/*
 * Bit flags for the sides of a slot that hold a door; values combine.
 */
namespace Eltato.Level
{
    [System.Flags]
    public enum DoorDirection
    {
        None = 0,
        Up = 1 << 0,
        Down = 1 << 1,
        Left = 1 << 2,
        Right = 1 << 3
    }
}
