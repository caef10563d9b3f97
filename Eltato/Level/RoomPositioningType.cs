/*
 * Chooses the anchor a room is placed by: world center, door or body.
 */
namespace Eltato.Level
{
    public enum RoomPositioningType
    {
        WorldCenter,
        DoorPosition,
        BodyPosition
    }
}
