/*
 * Sets up the Cave lord frost ghost. The inherited SetupBaseVariables handles shared ghost values,
 * then the ice spike lifetime, the interval between casts, ice damage, the ground check distance
 * and the spike count and spacing are written to the blackboard. The settings are returned as
 * EnemyData.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using Eltato.BattleSystem;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
    public class LordFrostGhostInit : BaseGhostInit
    {
        public BBParameter<float> iceSpikeLifetime;
        public BBParameter<float> timeBetweenCasts;
        public BBParameter<DamageData> iceDamageData;
        public BBParameter<float> checkGroundDistance;
        public BBParameter<int> spikesAmount;
        public BBParameter<float> spikesDistance;

        protected override EnemyData Init()
        {
            LordFrostGhostSettings settings = GameSettings.Areas.Cave.LordFrostGhost;
            SetupVariables(settings);

            return settings;
        }
        
        private void SetupVariables(LordFrostGhostSettings settings)
        {
            SetupBaseVariables(settings);
            iceSpikeLifetime.value = settings.IceSpikeLifetime;
            timeBetweenCasts.value = settings.TimeBetweenCasts;
            // Setup is called with this agent's transform, and its result is what the blackboard
            // holds.
            iceDamageData.value = settings.IceDamage.Setup(agent.transform);
            checkGroundDistance.value = settings.CheckGroundDistance;
            spikesAmount.value = settings.SpikesAmount;
            spikesDistance.value = settings.SpikesDistance;
        }
    }
}
