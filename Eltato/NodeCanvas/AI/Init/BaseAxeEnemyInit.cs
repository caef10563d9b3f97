/*
 * Abstract base that holds the blackboard parameters shared by HatchetManInit and TribalWomanInit
 * and fills them in SetupBaseVariables. Each subclass calls SetupBaseVariables from its own setup
 * before adding its own values, and implements Init itself.
 */
using Eltato.Data;
using Eltato.BattleSystem;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI.Init
{
    public abstract partial class BaseAxeEnemyInit : InitEnemy
    {
        public BBParameter<DamageData> projectileDamage;
        public BBParameter<Vector2> attackCooldownRange;
        public BBParameter<float> projectileDespawnTime;
        public BBParameter<float> hatchetSpeedX;
        public BBParameter<Vector2> hatchetSpeedYLimit;
        public BBParameter<Vector2> waitTimeBeforeJumpRange;
        public BBParameter<Vector2> jumpVelocityXRange;
        public BBParameter<Vector2> jumpVelocityYRange;

        /// <summary>
        /// Reads agent.transform, so the task's agent must be set. Projectile damage is the only
        /// value passed through Setup; the rest are copied unchanged.
        /// </summary>
        protected void SetupBaseVariables(BaseAxeEnemySettings settings)
        {
            var tr = agent.transform;
            projectileDamage.value = settings.ProjectileDamage.Setup(tr);
            attackCooldownRange.value = settings.AttackCooldownRange;
            projectileDespawnTime.value = settings.ProjectileDespawnTime;
            hatchetSpeedX.value = settings.HatchetSpeedX;
            hatchetSpeedYLimit.value = settings.HatchetSpeedYLimit;
            
            waitTimeBeforeJumpRange.value = settings.WaitTimeBeforeJumpRange;
            jumpVelocityXRange.value = settings.JumpVelocityXRange;
            jumpVelocityYRange.value = settings.JumpVelocityYRange;
        }
    }
}
