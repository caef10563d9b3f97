using Eltato.Level.Shared;
using UnityEngine;

namespace Eltato.Level
{
    /// <summary>
    /// A node that leads out of the current room; entering its trigger loads the neighbouring room.
    /// </summary>
    public class DoorMap : NodeMap
    {
        [SerializeField] private Transform spawnPoint;
        [SerializeField] private bool ignoreDoor;
        private DoorDirection doorDirection;

        /// <summary>
        /// Won't spawn the door, making the room smaller (not visually) 
        /// Useful when creating connection to outside world (Secret rooms)
        /// </summary>
        public bool IgnoreDoor => ignoreDoor;

        public Transform SpawnPoint => spawnPoint;

        /// <summary>
        /// Any collider entering fires this, not only the player. The offset and door position are
        /// stored before the load so the next room can place the player.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D player)
        {
            LevelPositionController.SetLocalOffset(Offset);
            LevelPositionController.SetDoorPosition(transform.position);
            // The direction is reversed so the new room is entered from the opposite side, e.g.
            // leaving through Right spawns at the Left door.
            LevelManager.LoadRoomAsync(LevelPositionController.CurrentIndex, doorDirection.Reverse());
        }

        /// <summary>
        /// Set by the owning MapReference in Awake from the side this door is linked on.
        /// </summary>
        public void SetDirection(DoorDirection direction) => doorDirection = direction;
    }
}
