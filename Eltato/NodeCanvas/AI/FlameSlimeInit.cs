/*
 * Extends SlimeInit for the Eltato area's FlameSlime. The inherited SetupVariables fills the
 * common slime parameters, SetupFlameSlimeVariables then adds the fireball ones, and Init returns
 * the settings for the agent's Setup.
 */
using Eltato.Data;
using Eltato.BattleSystem;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    public partial class FlameSlimeInit : SlimeInit
    {
        public BBParameter<Vector2> FireballSpeedYLimitRange;
        public BBParameter<Vector2> FireballSpeedXRange;
        public BBParameter<float> FireballCooldown;
        public BBParameter<DamageData> FireballDamage;
        public BBParameter<float> FireballLifetime;

        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.Eltato.FlameSlime;
            
            SetupVariables(settings);
            SetupFlameSlimeVariables(settings);

            return settings;
        }

        private void SetupFlameSlimeVariables(FlameSlimeSettings settings)
        {
            FireballSpeedYLimitRange.value = settings.FireballSpeedYLimitRange;
            FireballSpeedXRange.value = settings.FireballSpeedXRange;
            FireballCooldown.value = settings.FireballCooldown;
            // The damage goes through Setup with the agent's transform before being stored; the
            // other four values are copied unchanged.
            FireballDamage.value = settings.FireballDamage.Setup(agent.transform);
            FireballLifetime.value = settings.FireballLifetime;
        }
    }
}
