/*
 * Action node that picks a random point within a radius of a center and stores it on the
 * blackboard.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using UnityEngine;

namespace Eltato.NodeCanvas.AI {
	[Category("Eltato/Unity/Variables")]
	[Description("Returns random position inside a circle's radius.")]
	public class RandomPositionInsideCircle : ActionTask {
        public BBParameter<Vector3> center;
        public BBParameter<float> radius;
        public BBParameter<Vector3> returnedPosition;

        protected override void OnExecute()
        {
            // The 2D sample is cast with z set to 0, so the offset lies only in the XY plane.
            returnedPosition.value = center.value + (Vector3)Random.insideUnitCircle * radius.value;
            EndAction(true);
        }
	}
}
