/*
 * Holds one grid cell of a room and links it to up to four neighbours, which are either more cells
 * or doors. On Awake it tells each neighbouring DoorMap which side of this cell it sits on. That
 * door reverses the side when the player crosses it, so the next room knows which side was
 * entered. GetPosition turns that entry side back into a spawn point and falls back to
 * GetSpecialPosition. GetDoorDirectionsEnum packs the door sides into DoorDirection flags for
 * MapSlot.
 */
using System;
using System.Collections.Generic;
using Eltato.Level.Shared;
using UnityEngine;

namespace Eltato.Level
{
    public class MapReference : NodeMap
    {
        [Header("Nodes")] [SerializeField] private NodeMap up;
        [SerializeField] private NodeMap down;
        [SerializeField] private NodeMap left;
        [SerializeField] private NodeMap right;

        /// <summary>
        /// When set, the value is copied into MapSlot.ForceWall; this class does not read it
        /// otherwise.
        /// </summary>
        [Header("Settings")] [SerializeField] private bool forceWall;
        /// <summary>
        /// Will display on Minimap
        /// </summary>
        [SerializeField] protected ReferenceType referenceType;

        [Header("Optional")] [SerializeField] private Transform specialPoint;

        public NodeMap Up
        {
            get => up;
            set => up = value;
        }

        public NodeMap Down
        {
            get => down;
            set => down = value;
        }

        public NodeMap Left
        {
            get => left;
            set => left = value;
        }

        public NodeMap Right
        {
            get => right;
            set => right = value;
        }

        public bool ForceWall => forceWall;
        public ReferenceType ReferenceType => referenceType;
        /// <summary>
        /// Builds a new array on every read, in the order up, right, down, left, so an index can be
        /// passed to GetNodeIndexDirection; unassigned neighbours appear as null entries.
        /// </summary>
        public NodeMap[] Nodes => new[] { up, right, down, left };

        private SlotIndex referenceIndex;

        private void Awake()
        {
            for (var index = 0; index < Nodes.Length; index++)
            {
                // Null and non-door neighbours fail the pattern and are skipped; index 1, for
                // example, gives Vector2Int.right and so DoorDirection.Right.
                if (Nodes[index] is not DoorMap doorMap) continue;
                
                var toDoorDirection = GetNodeIndexDirection(index).ToDoorDirection();
                doorMap.SetDirection(toDoorDirection);
            }
        }

        /// <summary>
        /// Records this cell's offset with the position controller whenever a collider enters its
        /// trigger.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D other)
        {
            LevelPositionController.SetLocalOffset(Offset);
            referenceIndex = LevelManager.CurrentIndex;
        }

        /// <summary>
        /// The direction is matched with equality, so only a single side can hit a door; a combined
        /// flag value, None, or a side whose neighbour is not a door falls through to
        /// GetSpecialPosition.
        /// </summary>
        public virtual Vector3 GetPosition(DoorDirection lastDoorDirection)
        {
            //If is door, returns spawnPoint, else go to special point
            if (lastDoorDirection == DoorDirection.Up && up is DoorMap upDoor)
                return upDoor.SpawnPoint.position;

            if (lastDoorDirection == DoorDirection.Down && down is DoorMap downDoor)
                return downDoor.SpawnPoint.position;

            if (lastDoorDirection == DoorDirection.Left && left is DoorMap doorLeft)
                return doorLeft.SpawnPoint.position;

            if (lastDoorDirection == DoorDirection.Right && right is DoorMap doorRight)
                return doorRight.SpawnPoint.position;

            return GetSpecialPosition();
        }

        /// <summary>
        /// Returns the assigned special point first, then the spawn point of any door that is not
        /// ignored, and the cell's own centre when there is neither.
        /// </summary>
        public virtual Vector3 GetSpecialPosition()
        {
            if (specialPoint)
                return specialPoint.position;

            //Tries to search for any entrance passage
            foreach (var doorDirection in GetDoorDirections())
            {
                if (doorDirection == Vector2Int.right && right is DoorMap doorRight)
                    return doorRight.SpawnPoint.position;

                if (doorDirection == Vector2Int.left && left is DoorMap doorLeft)
                    return doorLeft.SpawnPoint.position;

                if (doorDirection == Vector2Int.up && up is DoorMap doorUp)
                    return doorUp.SpawnPoint.position;

                if (doorDirection == Vector2Int.down && down is DoorMap doorDown)
                    return doorDown.SpawnPoint.position;
            }

            //If no optional door or path is found, return central position
            return transform.position;
        }

        /// <summary>
        /// Any index outside 0 to 3 throws ArgumentOutOfRangeException.
        /// </summary>
        public static Vector2Int GetNodeIndexDirection(int index)
        {
            return index switch
            {
                0 => Vector2Int.up,
                1 => Vector2Int.right,
                2 => Vector2Int.down,
                3 => Vector2Int.left,
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        /// <summary>
        /// Ignored doors are left out unless includeIgnored is true; doors on the right and up
        /// sides give Right | Up, and no doors give None.
        /// </summary>
        public DoorDirection GetDoorDirectionsEnum(bool includeIgnored = false)
        {
            var doorDirections = GetDoorDirections(includeIgnored);

            var enums = DoorDirection.None;

            if (doorDirections.Count == 0) return enums;

            enums ^= DoorDirection.None;

            if (doorDirections.Contains(Vector2Int.right))
                enums |= DoorDirection.Right;

            if (doorDirections.Contains(Vector2Int.left))
                enums |= DoorDirection.Left;

            if (doorDirections.Contains(Vector2Int.up))
                enums |= DoorDirection.Up;

            if (doorDirections.Contains(Vector2Int.down))
                enums |= DoorDirection.Down;

            return enums;
        }

        /// <summary>
        /// Collects the unit vector of each neighbour that is a door, so the set holds at most four
        /// vectors.
        /// </summary>
        private HashSet<Vector2Int> GetDoorDirections(bool includeIgnored = false)
        {
            var set = new HashSet<Vector2Int>();

            for (var direction = 0; direction < Nodes.Length; direction++)
            {
                if (Nodes[direction] is not DoorMap door) continue;
                if (!includeIgnored && door.IgnoreDoor) continue;

                var vector2 = GetNodeIndexDirection(direction);
                set.Add(vector2);
            }

            return set;
        }
    }
}
