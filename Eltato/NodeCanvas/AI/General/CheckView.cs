/*
 * Condition node that asks the agent's view detection for a target in range and, when one is
 * found, writes it into a blackboard transform.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using UnityEngine;
using Eltato.AI;

namespace Eltato.NodeCanvas.AI.General
{
    [Category("Eltato/AI")]
    [Description("Checks if target is inside view.")]
    public class CheckView : ConditionTask<ViewDetection> {
        public BBParameter<Transform> target;

        protected override bool OnCheck()
        {
            Transform targetTransform;
            if (agent.FindTargetInsideRange(out targetTransform))
            {
                // When nothing is found, the blackboard target keeps its previous value.
                target.value = targetTransform;
                return true;
            }

            return false;
        }
	}
}
