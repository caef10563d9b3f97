/*
 * Writes the Cathedral old lady's patrol speed range, fire damage, fire lifetime, fire spawn wait
 * and death wait into the blackboard, and returns the settings as EnemyData.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using Eltato.BattleSystem;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    public class OldLadyInit : InitEnemy
    {
        public BBParameter<Vector2> patrolSpeedRange;
        public BBParameter<DamageData> fireDamageData;
        public BBParameter<float> fireLifetime;
        public BBParameter<float> spawnFireWaitTime;
        public BBParameter<float> deathWaitTime;

        protected override EnemyData Init()
        {
            OldLadySettings settings = GameSettings.Areas.Cathedral.OldLady;
            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(OldLadySettings settings)
        {
            patrolSpeedRange.value = settings.PatrolSpeedRange;
            // Fire damage is assigned straight from settings; no Setup call with the agent's
            // transform happens here.
            fireDamageData.value = settings.FireDamageData;
            fireLifetime.value = settings.FireLifetime;
            spawnFireWaitTime.value = settings.SpawnFireWaitTime;
            deathWaitTime.value = settings.DeathWaitTime;
        }
    }
}
