/*
 * Builds candidate ground points at the agent's height. It steps right from agent x + distance by
 * spacing while below the right limit, then steps left the same way toward the left limit. The
 * list is shuffled, safePoints entries are dropped, and the rest is written to returnedPoints
 * before ending on execute.
 */
using Eltato.Shared.ExtensionMethods;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Eltato.NodeCanvas.Specials
{
    [Category("Eltato/Specials")]
    public partial class EloriaGardenGrowth : ActionTask<Transform>
    {
        public BBParameter<float> spacing;
        public BBParameter<List<Vector2>> returnedPoints;
        public BBParameter<float> distance;
        public BBParameter<Vector2> rightLimit;
        public BBParameter<Vector2> leftLimit;
        public BBParameter<int> safePoints;

        protected override void OnExecute()
        {
            List<Vector2> allPoints = new List<Vector2>();
            Vector2 point = new Vector2(0, agent.position.y);

            // Agent x 0, distance 2, spacing 3 and right limit 10 give 2, 5 and 8. A left limit of
            // -7 adds -2 and -5. spacing must be positive for either loop to end.
            float rightDistance = agent.position.x + distance.value;
            while (rightDistance < rightLimit.value.x)
            {
                point.x = rightDistance;
                allPoints.Add(point);
                rightDistance += spacing.value;
            }

            float leftDistance = agent.position.x - distance.value;
            while (leftDistance > leftLimit.value.x)
            {
                point.x = leftDistance;
                allPoints.Add(point);
                leftDistance -= spacing.value;
            }

            allPoints = allPoints.Shuffle().ToList();

            // The list shrinks while i grows, so the loop removes the shuffled entries at original
            // positions 0, 2, 4 and so on. That is still safePoints removals in total. It needs at
            // least 2·safePoints − 1 points, or RemoveAt throws.
            for (int i = 0; i < safePoints.value; i++)
                allPoints.RemoveAt(i);

            returnedPoints.value = allPoints;
            EndAction(true);
        }
    }
}
