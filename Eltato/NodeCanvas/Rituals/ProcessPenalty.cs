/*
 * Looks up one penalty from a list by index and copies its fields into separate blackboard
 * outputs, so later graph steps can act on the penalty type, damage, spawned enemies, mana and
 * damage share.
 */
using System.Collections.Generic;
using Eltato.BattleSystem;
using Eltato.Data;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using HeaderAttribute = ParadoxNotion.Design.HeaderAttribute;

namespace Eltato.NodeCanvas.Rituals
{
    [Category("Eltato/Rituals/Wheel")]
    [Description("Processes a given penalty according to an index and returns its info")]
    public class ProcessPenalty : ActionTask
    {
        [Header("In Parameters")]
        [RequiredField] public BBParameter<List<Penalty>> penalties;
        public BBParameter<int> index;
        
        [Header("Out Parameters")]
        public BBParameter<Penalty.PenaltyType> penaltyType;
        public BBParameter<DamageData> damage;
        public BBParameter<List<Transform>> enemyPrefabs;
        public BBParameter<float> manaToRemove;
        public BBParameter<float> damagePercentage;

        protected override void OnExecute()
        {
            // An index outside 0 to Count minus 1 ends the task as failed without touching any
            // outputs, which lets the graph branch on failure.
            if (index.value >= penalties.value.Count || index.value < 0)
            {
                EndAction(false);
                return;
            }
            
            Penalty penalty = penalties.value[index.value];

            penaltyType.value = penalty.penaltyType;
            damage.value = penalty.damage;
            // This assigns the list reference, so the output and the penalty share one list.
            enemyPrefabs.value = penalty.enemyPrefabs;
            manaToRemove.value = penalty.manaPercentage;
            damagePercentage.value = penalty.damagePercentage;
            
            EndAction(true);
        }
    }
}
