/*
 * Sets up the Eltato area EnergyZombie. The explosion damage is merged into the explosion hit box
 * first, then patrol, step-count, orb and death values are copied into blackboard parameters for
 * the graph.
 */
using Eltato.Data;
using UnityEngine;
using Eltato.BattleSystem;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI.Init
{
    public partial class EnergyZombieInit : InitEnemy
    {
        public BBParameter<float> PatrolSpeed;
        public BBParameter<float> GruntWaitTime;
        public BBParameter<float> IdleTime;
        public BBParameter<int> MinSteps;
        public BBParameter<float> MaxSteps;
        public BBParameter<float> SpawnOrbsTime;
        public BBParameter<Vector2> OrbManaPercentAmount;
        public BBParameter<float> OrbSpeed;
        public BBParameter<float> OrbRotationSpeed;
        public BBParameter<float> OrbDisappearDistance;
        public BBParameter<float> DeathChargeTime;
        public BBParameter<float> DeathWaitTime;
        public BBParameter<HitBox> explosionHitBox;

        /// <summary>
        /// Reads the energy zombie tuning from the Eltato area settings and returns it.
        /// </summary>
        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.Eltato.EnergyZombie;

            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(EnergyZombieSettings settings)
        {
            // Setup gets the agent's transform, and its result is added to the explosion HitBox
            // through the + operator.
            explosionHitBox.value += settings.explosionDamage.Setup(agent.transform);
            PatrolSpeed.value = settings.PatrolSpeed;
            GruntWaitTime.value = settings.GruntWaitTime;
            IdleTime.value = settings.IdleTime;
            // MinSteps is an int parameter and MaxSteps a float one; each is assigned straight
            // from the matching settings field.
            MinSteps.value = settings.MinSteps;
            MaxSteps.value = settings.MaxSteps;
            SpawnOrbsTime.value = settings.SpawnOrbsTime;
            OrbManaPercentAmount.value = settings.OrbManaPercentAmount;
            OrbSpeed.value = settings.OrbSpeed;
            OrbRotationSpeed.value = settings.OrbRotationSpeed;
            OrbDisappearDistance.value = settings.OrbDisappearDistance;
            DeathChargeTime.value = settings.DeathChargeTime;
            DeathWaitTime.value = settings.DeathWaitTime;
        }
    }
}
