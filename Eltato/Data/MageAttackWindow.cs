/*
 * Extends AttackWindow with a frame count that opens a combo spell and a time that closes it.
 * Unity serializes the inherited private SerializeField fields together with these two.
 */
using UnityEngine;

namespace Eltato.Data
{
    [System.Serializable]
    public class MageAttackWindow : AttackWindow
    {
        [Range(0, 20)]
        [SerializeField]
        private int framesToOpenComboSpell;

        [Range(0, 5)]
        [SerializeField]
        private float timeToCloseComboSpell;
        
        public int FramesToOpenComboSpell => framesToOpenComboSpell;

        public float TimeToCloseComboSpell => timeToCloseComboSpell;
    }
}
