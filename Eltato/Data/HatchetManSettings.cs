/*
 * Adds to the shared axe-enemy tuning a random range for idle jump velocity on each axis and a
 * wait time after death.
 */
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Temple/HatchetMan",
        fileName = "HatchetMan")]
    public class HatchetManSettings : BaseAxeEnemySettings
    {
        public Vector2 IdleJumpVelocityXRange = new Vector2(1, 3);
        public Vector2 IdleJumpVelocityYRange = new Vector2(1, 3);

        [Header("Death")]
        [Range(1f, 5f)]
        public float DeathWaitTime = 3f;
    }
}
