/*
 * Flies a pooled orb from its spawn point toward a target transform, then calls a callback with
 * the stored attribute type and value. Init must run before Update, since Update reads the target
 * and the starting heading that Init sets. Each frame, Update turns the heading toward the target
 * and moves the orb at a configured speed.
 */
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.ObjectPooling;
using System;
using UnityEngine;

namespace Eltato.SkillEffects.Components
{
    public class StealOrb : MonoBehaviour
    {
        Action<AttributePoints, int> stealFunc;
        Transform target;
        AttributePoints steal;
        int stealValue;
        Vector3 velocity;
        float MoveSpeed => GameSettings.General.StealOrbMoveSpeed;
        float RotationSpeed => GameSettings.General.StealOrbRotationSpeed;
        float rotationDirection;

        public void Init(Transform targetTransform, AttributePoints stealType, int value, Action<AttributePoints, int> stealFunction)
        {
            target = targetTransform;
            stealValue = value;
            stealFunc = stealFunction;
            steal = stealType;

            // The orb launches sideways away from the target. A target to the right gives a left
            // heading and clockwise turning, so the path curves back around.
            if (targetTransform.position.x > transform.position.x)
            {
                velocity = Vector3.left;
                rotationDirection = -1;
            }
            else
            {
                velocity = Vector3.right;
                rotationDirection = 1;
            }
        }

        public void Update()
        {
            float rotationStep = RotationSpeed * Time.deltaTime;
            Vector3 direction = target.position - transform.position;
            float angle = Vector3.Angle(velocity, direction);

            // Past 30 degrees the heading turns at a fixed angular rate. Within 30 degrees it is
            // pulled straight toward the target and renormalized.
            if (angle > 30)
            {
                rotationStep *= rotationDirection * Mathf.Deg2Rad;
                float x = velocity.x * Mathf.Cos(rotationStep) - velocity.y * Mathf.Sin(rotationStep);
                float y = velocity.x * Mathf.Sin(rotationStep) + velocity.y * Mathf.Cos(rotationStep);
                velocity.x = x;
                velocity.y = y;
            }
            else
            {
                velocity = Vector3.MoveTowards(velocity, direction, rotationStep).normalized;
            }

            float moveStep = MoveSpeed * Time.deltaTime;
            transform.position += velocity * moveStep;

            // Arrival means being closer than one frame's step, so the orb doesn't overshoot and
            // circle. Comparing squares avoids a square root.
            if ((transform.position - target.position).sqrMagnitude < moveStep * moveStep)
            {
                stealFunc(steal, stealValue);
                ObjectPool.ReturnToPool(this);
            }
        }
    }
}
