/*
 * Builds random thorn layouts on the blackboard in a single execute. A vertical line of evenly
 * spaced points is centred on one reference. Distinct points are drawn from it at random, and each
 * is either kept with a -90° rotation or mirrored to the other side of the agent with a 90°
 * rotation. A horizontal line is built the same way around a second reference, without rotations.
 * Both position lists, and the vertical rotation list, are replaced rather than appended.
 */
using System.Collections.Generic;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace Eltato.NodeCanvas.Specials
{
    [Category("Eltato/Specials")]
    public partial class DanuThornPoints : ActionTask
    {
        public BBParameter<float> thornsVerticalSpacing;
        public BBParameter<int> thornsVerticalPoints;
        public BBParameter<List<Vector3>> verticalPositions;
        public BBParameter<List<Quaternion>> verticalRotations;
        public BBParameter<float> thornsHorizontalSpacing;
        public BBParameter<int> thornsHorizontalPoints;
        public BBParameter<List<Vector3>> horizontalPositions;
        public BBParameter<Transform> thornVerticalReference;
        public BBParameter<int> thornsVerticalCount;
        public BBParameter<Transform> thornHorizontalReference;
        public BBParameter<int> thornsHorizontalCount;

        protected override void OnExecute()
        {
            Vertical();

            Horizontal();

            EndAction(true);
        }

        void Vertical()
        {
            List<Vector3> positions = new List<Vector3>();
            List<Quaternion> rotations = new List<Quaternion>();
            // Candidate points run along the world up axis through the vertical reference.
            List<Vector3> allPositions = GetAllPointsFromReference(thornVerticalReference.value.position, Vector3.up, thornsVerticalSpacing.value, thornsVerticalPoints.value);

            for (int i = 0; i < thornsVerticalCount.value; i++)
            {
                // The integer Random.Range excludes its upper bound, so the index is always valid
                // for a non-empty list. thornsVerticalCount must not exceed thornsVerticalPoints,
                // or the list runs empty and indexing fails.
                int index = Random.Range(0, allPositions.Count);
                Vector3 position = allPositions[index];
                // This is a 50/50 choice of which side the thorn comes from.
                if (Random.Range(0, 2) == 0)
                {
                    // Reflects x across the agent's x, giving new x = x + 2·(agentX − refX). A
                    // reference at x -5 with the agent at 0 moves the point to x 5.
                    position.x += (agent.transform.position.x - thornVerticalReference.value.position.x) * 2;
                    rotations.Add(Quaternion.Euler(0, 0, 90));
                }
                else
                    rotations.Add(Quaternion.Euler(0, 0, -90));

                // Removing the drawn point makes every chosen position distinct.
                allPositions.RemoveAt(index);
                positions.Add(position);
            }

            // Index i of the rotations list matches index i of the positions list.
            verticalPositions.value = positions;
            verticalRotations.value = rotations;
        }

        void Horizontal()
        {
            List<Vector3> positions = new List<Vector3>();
            List<Vector3> allPositions = GetAllPointsFromReference(thornHorizontalReference.value.position, Vector3.right, thornsHorizontalSpacing.value, thornsHorizontalPoints.value);
            for (int i = 0; i < thornsHorizontalCount.value; i++)
            {
                // As in the vertical case, thornsHorizontalCount must not exceed
                // thornsHorizontalPoints.
                int index = Random.Range(0, allPositions.Count);
                Vector3 position = allPositions[index];
                allPositions.RemoveAt(index);
                positions.Add(position);
            }

            horizontalPositions.value = positions;
        }

        List<Vector3> GetAllPointsFromReference(Vector3 pivotPosition, Vector3 direction, float spacing, int count)
        {
            var positions = new List<Vector3>();
            // Steps back half the total span so the line is centred on the pivot. Spacing 2 with
            // count 4 gives offsets -3, -1, 1 and 3.
            Vector3 pos1 = pivotPosition - direction * (spacing * (count - 1) / 2);
            for (int i = 0; i < count; i++)
            {
                Vector3 offset = direction * (spacing * i);
                positions.Add(pos1 + offset);
            }

            return positions;
        }
    }
}
