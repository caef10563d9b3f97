/*
 * Sets up the Cave frost ghost. Shared ghost values go through the inherited SetupBaseVariables
 * first, then the ground check distance, cast time, ice spike lifetime and ice damage are written
 * to the blackboard.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using Eltato.BattleSystem;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
    public class FrostGhostInit : BaseGhostInit
    {
        public BBParameter<float> checkGroundDistance;
        public BBParameter<float> castTime;
        public BBParameter<float> iceSpikeLifetime;
        public BBParameter<DamageData> iceDamageData;

        protected override EnemyData Init()
        {
            FrostGhostSettings settings = GameSettings.Areas.Cave.FrostGhost;
            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(FrostGhostSettings settings)
        {
            SetupBaseVariables(settings);
            checkGroundDistance.value = settings.CheckGroundDistance;
            castTime.value = settings.CastTime;
            iceSpikeLifetime.value = settings.IceSpikeLifetime;

            var agentTransform = agent.transform;
            // The ice damage stored is the value Setup returns for this agent's transform.
            iceDamageData.value = settings.IceDamage.Setup(agentTransform);
        }
    }
}
