/*
 * Reads the Big Eye's tuning from the Forest area of GameSettings and copies it into blackboard
 * parameters of the behaviour graph. Init fetches the settings and SetupVariables writes each
 * value. The same settings object is then handed back to the base class as EnemyData.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using Eltato.BattleSystem;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI.Init
{
    public class BigEyeInit : InitEnemy
    {
        public BBParameter<float> moveSpeed;
        public BBParameter<float> sleepCooldown;
        public BBParameter<float> tentacleRotationSpeed;
        public BBParameter<Vector2> randomMovementOffset;
        public BBParameter<Vector2> randomMovementRange;
        public BBParameter<float> DeathGravityScale;
        public BBParameter<float> DeathDistanceToDisappear;
        public BBParameter<float> SpawnExplosionWaitTime;
        public BBParameter<float> ExplosionRadius;
        public BBParameter<HitBox> handAttackHitBox;

        /// <summary>
        /// Overrides the InitEnemy hook. SetupVariables runs before the return, so the blackboard
        /// is already filled when the settings go back to the base class.
        /// </summary>
        protected override EnemyData Init()
        {
            BigEyeSettings settings = GameSettings.Areas.Forest.BigEye;
            SetupVariables(settings);
            return settings;
        }

        private void SetupVariables(BigEyeSettings settings)
        {
            moveSpeed.value = settings.MoveSpeed;
            sleepCooldown.value = settings.SleepCooldown;
            tentacleRotationSpeed.value = settings.TentacleRotationSpeed;
            randomMovementOffset.value = settings.RandomMovementOffset;
            randomMovementRange.value = settings.RandomMovementRange;
            // The hand attack's damage data is bound to this agent's transform. It is then
            // combined into the hit box already on the blackboard through HitBox's + operator, and
            // the result is written back.
            handAttackHitBox.value += settings.HandAttackDamageData.Setup(agent.transform);
            DeathGravityScale.value = settings.DeathGravityScale;
            DeathDistanceToDisappear.value = settings.DeathDistanceToDisappear;
            SpawnExplosionWaitTime.value = settings.SpawnExplosionWaitTime;
            ExplosionRadius.value = settings.ExplosionRadius;
        }
    }
}
