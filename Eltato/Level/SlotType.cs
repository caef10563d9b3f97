/*
 * Classifies a map slot as empty, part of a room, or a reference.
 */
namespace Eltato.Level
{
    public enum SlotType
    {
        Empty,
        Room,
        Reference
    }
}
