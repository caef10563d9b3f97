/*
 * Action task that spawns the items and coins described by an IDrop at the agent transform's
 * position through the gameplay references, then stores the spawned items in a blackboard list.
 */
using UnityEngine;
using Eltato.SceneObjects;
using Eltato.Data;
using System.Collections.Generic;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Eltato.Gameplay;
using HeaderAttribute = ParadoxNotion.Design.HeaderAttribute;

namespace Eltato.NodeCanvas.Player.Inventory
{
    [Category("Eltato/Player/Inventory")]
    [Description("Drops a set of items and coins")]
    public class Drop : ActionTask<Transform>
    {
        [Header("In")]
        [RequiredField]
        public BBParameter<IDrop> dropDataValue;

        [Header("Out")]
        public BBParameter<List<DropItem>> droppedItems;

        protected override void OnExecute()
        {
            // The output list is replaced on each run rather than appended to.
            droppedItems.value = GameplayController.GameplayReferences.SpawnItems(dropDataValue.value, agent.position);
            EndAction(true);
        }
    }
}
