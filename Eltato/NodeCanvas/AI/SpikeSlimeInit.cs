/*
 * Extends the slime setup for the Cathedral spike slime. The inherited SetupVariables writes the
 * movement values, then the spike cooldown and spike damage follow.
 */
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
    public class SpikeSlimeInit : SlimeInit
    {
        public BBParameter<float> SpikeCooldown;
        public BBParameter<HitBox> SpikesHitBox;

        protected override EnemyData Init()
        {
            SpikeSlimeSettings settings = GameSettings.Areas.Cathedral.SpikeSlime;
            SetupVariables(settings);
            SetupSpikeSlimeVariables(settings);

            return settings;
        }

        private void SetupSpikeSlimeVariables(SpikeSlimeSettings settings)
        {
            SpikeCooldown.value = settings.SpikesCooldown;
            // Spike damage from Setup with this agent's transform is added to the spike hit box
            // through HitBox's + operator.
            SpikesHitBox.value += settings.SpikesDamage.Setup(agent.transform);
        }
    }
}
