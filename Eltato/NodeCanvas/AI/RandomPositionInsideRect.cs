/*
 * Action node that stores a random 2D point inside a rectangle of the given size, centered on a
 * position.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using UnityEngine;

namespace Eltato.NodeCanvas.AI {
	[Category("Eltato/Unity/Variables")]
	[Description("Return a random position inside the area, calculating through the center.")]
	public class RandomPositionInsideRect : ActionTask {
        public BBParameter<Vector3> center;
        public BBParameter<Vector2> size;
        public BBParameter<Vector2> returnedPosition;

        protected override void OnExecute() {
            // Each axis spans center plus or minus half the size: center (10, 0) with size (4, 2)
            // gives x in 8..12 and y in -1..1, and center z is ignored.
            returnedPosition.value = new Vector2(Random.Range(center.value.x - size.value.x / 2, center.value.x + size.value.x / 2), Random.Range(center.value.y - size.value.y / 2, center.value.y + size.value.y / 2));
            EndAction(true);
        }
	}
}
