/*
 * Fills the FlameDeepOne's blackboard from the Eltato area's FlameDeepOne settings. The shared
 * Deep One values are set first through BaseDeepOneInit.SetupBaseVariables, then the fireball
 * values, and the settings are returned to InitEnemy.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI.Init;
using UnityEngine;
using Eltato.BattleSystem;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
    public partial class FlameDeepOneInit : BaseDeepOneInit
    {
        public BBParameter<float> fireballMinDistance;
        public BBParameter<float> fireballCooldown;
        public BBParameter<float> fireballSpeed;
        public BBParameter<float> fireballLifetime;
        public BBParameter<DamageData> fireballDamage;

        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.Eltato.FlameDeepOne;
            
            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(FlameDeepOneSettings settings)
        {
            SetupBaseVariables(settings);

            fireballMinDistance.value = settings.FireballMinDistance;
            fireballCooldown.value = settings.FireballCooldown;
            fireballSpeed.value = settings.FireballSpeed;
            fireballLifetime.value = settings.FireballLifetime;

            // The fireball damage is passed through DamageData.Setup with the agent's transform,
            // and the graph reads what Setup returns rather than the raw settings entry.
            var transform = agent.transform;
            fireballDamage.value = settings.FireballDamage.Setup(transform);
        }
    }
}
