/*
 * Holds the name, address, grid index and area of the room shown as current, starting from
 * placeholder text and index (1, 1). Both UpdateInfo overloads overwrite all four values, one from
 * its arguments and the other by copying another RoomInfo.
 */
using Eltato.Shared.Enums;

namespace Eltato.Level
{
    public class RoomInfo
    {
        public string PrefabName { get; private set; } = "No Rooms Loaded";
        public string Address { get; private set; } = "No Rooms Loaded";
        public SlotIndex Index { get; private set; } = SlotIndex.one;
        public GameArea GameArea { get; private set; }
        public string GameAreaName => GameArea.ToString();

        public void UpdateInfo(string name, GameArea gameArea, string address, SlotIndex index)
        {
            PrefabName = name;
            GameArea = gameArea;
            Address = address;
            Index = index;
        }

        public void UpdateInfo(RoomInfo roomInfo)
        {
            PrefabName = roomInfo.PrefabName;
            GameArea = roomInfo.GameArea;
            Address = roomInfo.Address;
            Index = roomInfo.Index;
        }
    }
}
