/*
 * Bundles the frame and time values for a chain of three attacks into one serializable block that
 * settings classes can embed. Each attack has its own BasicActionsWindow. A frame count opens the
 * next attack, and the second and third attacks also carry a time to close them. A last frame
 * count, placed after the third window, is named for the first attack. Fields are private with
 * SerializeField, so only serialization writes them, while code reads them through get-only
 * properties.
 */
using UnityEngine;

namespace Eltato.Data
{
    [System.Serializable]
    public class AttackWindow
    {
        [SerializeField]
        private BasicActionsWindow firstAttackActionsWindow;
        [Range(0, 20)]
        [SerializeField]
        private int framesToOpenSecondAttack;

        [Range(0, 5)]
        [SerializeField] 
        private float timeToCloseSecondAttack;
        
        [SerializeField]
        private BasicActionsWindow secondAttackActionsWindow;
        [Range(0, 20)]
        [SerializeField]
        private int framesToOpenThirdAttack;

        [Range(0, 5)] 
        [SerializeField]
        private float timeToCloseThirdAttack;
        
        [SerializeField]
        private BasicActionsWindow thirdAttackActionsWindow;
        [Range(0, 20)] 
        [SerializeField]
        private int framesToOpenFirstAttack;

        public BasicActionsWindow FirstAttackActionsWindow => firstAttackActionsWindow;

        public int FramesToOpenSecondAttack => framesToOpenSecondAttack;
        
        public float TimeToCloseSecondAttack => timeToCloseSecondAttack;

        public BasicActionsWindow SecondAttackActionsWindow => secondAttackActionsWindow;

        public int FramesToOpenThirdAttack => framesToOpenThirdAttack;
        
        public float TimeToCloseThirdAttack => timeToCloseThirdAttack;

        public BasicActionsWindow ThirdAttackActionsWindow => thirdAttackActionsWindow;

        public int FramesToOpenFirstAttack => framesToOpenFirstAttack;
    }
}
