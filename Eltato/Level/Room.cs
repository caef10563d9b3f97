/*
 * Turns a room's graph of linked nodes into grid offsets and answers lookups on that grid. Every
 * walk starts at firstMap, which sits at offset (0, 0), and adds the unit vector of each side it
 * steps through. Each walk keeps a visited collection, because neighbours link back to each other
 * and would otherwise recurse forever. Only MapReference nodes are walked through; doors get an
 * offset but end their branch.
 */
using System.Collections.Generic;
using System.Linq;
using Eltato.Shared.Enums;
using UnityEngine;

namespace Eltato.Level
{
    /// <summary>
    /// Specialized room class that contains spawners and maps
    /// </summary>
    public class Room : MonoBehaviour
    {
        [SerializeField] private Transform enemiesParent;
        [SerializeField] private Transform chestsParent;
        [SerializeField] private Collider2D sceneBounds;
        [SerializeField] private GameArea roomArea;
        [SerializeField] private MapReference firstMap; 

        public Transform EnemiesParent => enemiesParent;
        public Transform ChestsParent => chestsParent;
        public MapReference FirstMap { get => firstMap; set => firstMap = value; }
        public virtual string RoomName { get;}
        public Collider2D SceneBounds => sceneBounds;
        public GameArea RoomArea => roomArea;

        private void Awake()
        {
            // Fills Offset on every node reachable from firstMap; the trigger handlers of cells
            // and doors pass these offsets to LevelPositionController.
            PopulateOffset(Vector2Int.zero, firstMap, new List<NodeMap>());
        }

        public MapReference FindReferenceByOffset(Vector2 offset)
        {
            // The offset is floored first, so (1.7, -0.2) becomes (1, -1).
            return FindFromOffset(Vector2Int.FloorToInt(offset), Vector2Int.zero, firstMap, new List<MapReference>());
        }

        public MapReference FindSpecialMap(ReferenceType type, out Vector2 offset)
        {
            return FindSpecialMap(firstMap, type, Vector2.zero, new List<MapReference>(), out offset);
        }

        /// <summary>
        /// Depth-first search that returns the first cell of the given type, trying sides in the
        /// order up, right, down, left. The returned offset is the sum of steps along the path that
        /// found the cell, which is not necessarily the shortest path.
        /// </summary>
        private static MapReference FindSpecialMap(MapReference mapReference, ReferenceType type, Vector2 currentOffset, ICollection<MapReference> alreadySelected, out Vector2 offset)
        {
            if (mapReference.ReferenceType == type)
            {
                offset = currentOffset;
                return mapReference;
            }

            alreadySelected.Add(mapReference);
            
            for (var direction = 0; direction < mapReference.Nodes.Length; direction++)
            {
                var node = mapReference.Nodes[direction];
                
                if (node is not MapReference reference
                    || alreadySelected.Contains(node)) continue;

                var offsetIndex = MapReference.GetNodeIndexDirection(direction);
                var mapSearch = FindSpecialMap(reference, type, currentOffset + (Vector2) offsetIndex, alreadySelected, out offset);

                if (mapSearch != null) return mapSearch;
            }

            // The offset is also zero when firstMap itself matches, so callers must check the
            // returned reference for null.
            offset = Vector2.zero;
            return null;
        }

        private static MapReference FindFromOffset(Vector2Int searchOffset, Vector2Int offset, MapReference mapReference, ICollection<MapReference> alreadySelected)
        {
            // Marking the cell before the comparison keeps a later branch from visiting it again.
            alreadySelected.Add(mapReference);

            if (offset == searchOffset)
                return mapReference;


            for (var direction = 0; direction < mapReference.Nodes.Length; direction++)
            {
                var node = mapReference.Nodes[direction];

                if (node is not MapReference reference
                    || alreadySelected.Contains(node)) continue;

                var nodeIndexDirection = MapReference.GetNodeIndexDirection(direction);
                var result = FindFromOffset(searchOffset, offset + nodeIndexDirection, reference, alreadySelected);

                if (result != null) return result;
            }

            return null; //If not found return null
        }

        /// <summary>
        /// When a node can be reached by two paths, the first path that reaches it fixes its
        /// offset.
        /// </summary>
        private void PopulateOffset(Vector2Int offset, NodeMap nodeMap, ICollection<NodeMap> alreadySelected)
        {
            alreadySelected.Add(nodeMap);
            nodeMap.Offset = offset;
            
            //If map is a door
            if (nodeMap is not MapReference mapReference)
                return;

            for (var index = 0; index < mapReference.Nodes.Length; index++)
            {
                var node = mapReference.Nodes[index];
                // Unassigned neighbours are skipped here, while the search methods skip them
                // through the type pattern.
                if (node == null) continue;
                if (alreadySelected.Contains(node)) continue;

                var nodeIndexDirection = MapReference.GetNodeIndexDirection(index);
                PopulateOffset(offset + nodeIndexDirection, node, alreadySelected); //Recursive
            }
        }
    }
}
