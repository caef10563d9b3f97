/*
 * Loads the Aberration's tuning from the Temple area settings when the task runs and copies it
 * into blackboard parameters for the behaviour graph. It also derives two values: the enemy-count
 * threshold and how health is split between the body and the second stage. Init calls
 * SetupVariables before returning the settings, so the parameters are filled before InitEnemy
 * passes the data to the agent.
 */
using Eltato.Data;
using UnityEngine;
using Eltato.AI;
using NodeCanvas.Framework;
using System.Collections.Generic;

namespace Eltato.NodeCanvas.AI
{
    public partial class AberrationInit : InitEnemy
    {
        public BBParameter<float> bellyRadius;
        public BBParameter<float> delayAfterSpawn;
        public BBParameter<int> maxEnemies;
        public BBParameter<List<Transform>> enemies;
        public BBParameter<int> spawnCount;
        public BBParameter<List<Transform>> finalEnemies;
        public BBParameter<float> delayBetweenSpawn;
        public BBParameter<int> healthSecondStage;
        public BBParameter<Vector2> bodyDamageForce;
        public BBParameter<float> bodyDamageTorque;
        public BBParameter<Vector2> structureDamageForce;
        public BBParameter<int> maxEnemiesThreshold;
        public BBParameter<Enemy> bodyEnemy;

        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.Temple.Aberration;

            SetupVariables(settings);

            return settings;
        }
        
        private void SetupVariables(AberrationSettings settings)
        {
            bellyRadius.value = settings.BellyRadius;
            delayAfterSpawn.value = settings.DelayAfterSpawn;

            maxEnemies.value = settings.MaxEnemies;
            enemies.value = settings.Enemies;
            spawnCount.value = settings.SpawnCount;
            // This line reads the two values set just above, so it must stay after them;
            // MaxEnemies 10 with SpawnCount 3 gives a threshold of 7.
            maxEnemiesThreshold.value = maxEnemies.value - spawnCount.value;
            finalEnemies.value = settings.FinalEnemies;
            
            delayBetweenSpawn.value = settings.DelayBetweenSpawn;

            // The percentage is taken of MaxHealth and the cast truncates: MaxHealth 333 at 25
            // percent gives 83.25, stored as 83.
            healthSecondStage.value = (int)(settings.MaxHealth * settings.HealthPercentageSecondStage / 100f);

            // The body enemy gets the health left above the second-stage mark, for example 333 -
            // 83 = 250, so this must run after the line above.
            bodyEnemy.value.Setup(settings.MaxHealth - healthSecondStage.value);

            bodyDamageForce.value = settings.BodyDamageForce;
            bodyDamageTorque.value = settings.BodyDamageTorque;
            structureDamageForce.value = settings.StructureDamageForce;
        }
    }
}
