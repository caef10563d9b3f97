/*
 * Serializable block of three frame counts, each on a 0–20 slider, for opening dash, movement and
 * the primary action. Unlike BasicActionsWindow, it has no hit-box span or secondary-skill entry.
 * It has no base class, and its values are read through get-only properties.
 */
using UnityEngine;

namespace Eltato.Data
{
    [System.Serializable]
    public class RangedSpellWindow
    {
        [Range(0, 20)]
        [SerializeField]
        private int framesToOpenDash;
        
        [Range(0, 20)]
        [SerializeField]
        private int framesToOpenMovement;
        
        [Range(0, 20)]
        [SerializeField]
        private int framesToOpenPrimary;

        public int FramesToOpenDash => framesToOpenDash;

        public int FramesToOpenMovement => framesToOpenMovement;

        public int FramesToOpenPrimary => framesToOpenPrimary;
    }
}
