/*
 * Checks whether a flat surface lies in the jump direction. It casts three rays of equal length
 * from the agent's centre and from the left and right edges of its collider. The rays go up when
 * the spider is on the ground and down when it is on the ceiling. The check succeeds only when all
 * three hit at nearly the same height, and then the centre hit point is written to
 * returnedPosition.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    [Category("Eltato/AI")]
    public partial class SpiderCheckJump : ConditionTask<Transform>
    {
        public BBParameter<float> distance;
        public BBParameter<Vector2> returnedPosition;
        public BBParameter<Collider2D> collider;
        public BBParameter<bool> isOnCeiling;
        public BBParameter<LayerMask> layerMask;

        protected override bool OnCheck()
        {
            Vector2 agentPosition = agent.position;

            Vector2 left = agentPosition;
            Vector2 right = agentPosition;

            // The edges come from the collider's bounds width. A width of 1 puts the side rays 0.5
            // left and 0.5 right of the centre.
            left.x -= collider.value.bounds.size.x / 2;
            right.x += collider.value.bounds.size.x / 2;

            RaycastHit2D hitCenter;
            RaycastHit2D hitLeft;
            RaycastHit2D hitRight;

            Vector2 direction = isOnCeiling.value ? Vector2.down : Vector2.up;

            hitCenter = Physics2D.Raycast(agentPosition, direction, distance.value, (int)layerMask.value);
            hitLeft = Physics2D.Raycast(left, direction, distance.value, (int)layerMask.value);
            hitRight = Physics2D.Raycast(right, direction, distance.value, (int)layerMask.value);

            if (hitCenter && hitLeft && hitRight)
            {
                // Only left is compared with right and with centre. Centre and right can therefore
                // differ by up to 0.02 and still pass.
                bool sameYLeftRight = Mathf.Abs(hitLeft.point.y - hitRight.point.y) < 0.01f;
                bool sameYLeftCenter = Mathf.Abs(hitLeft.point.y - hitCenter.point.y) < 0.01f;

                if (sameYLeftRight && sameYLeftCenter)
                {
                    //Hit layer
                    Vector2 point;
                    point = hitCenter.point;
                    returnedPosition.value = point;
                    return true;
                }
            }

            // On failure returnedPosition is left unchanged, so it may still hold an older point.
            return false;
        }
    }
}
