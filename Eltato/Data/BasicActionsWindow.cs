/*
 * Per-attack block giving the frame counts after which dash, movement and a secondary skill open,
 * plus a span of frames with an active hit box. Its private serialized fields are exposed only
 * through get-only properties.
 */
using UnityEngine;

namespace Eltato.Data
{
    [System.Serializable]
    public class BasicActionsWindow
    {
        [Range(0, 20)]
        [SerializeField]
        private int framesToOpenDash;
        
        [Range(0, 20)]
        [SerializeField]
        private int framesToOpenMovement;
        
        [Range(0, 20)]
        [SerializeField]
        private int framesToOpenSecondarySkill;

        /// <summary>
        /// The span defaults to frames 1 through 3, stored as x and y of a Vector2Int.
        /// </summary>
        [SerializeField]
        private Vector2Int framesWithHitBox = new Vector2Int(1, 3);

        public Vector2Int FramesWithHitBox => framesWithHitBox;

        public int FramesToOpenDash => framesToOpenDash;

        public int FramesToOpenMovement => framesToOpenMovement;

        public int FramesToOpenSecondarySkill => framesToOpenSecondarySkill;
    }
}
