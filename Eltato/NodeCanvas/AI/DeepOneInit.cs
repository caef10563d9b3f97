/*
 * Fills the blackboard for the Cave deep one. The inherited SetupBaseVariables receives the
 * settings first, then the spit distance, speed limits, cooldown and damage are written, and the
 * settings are returned as EnemyData.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI.Init;
using Eltato.BattleSystem;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    public class DeepOneInit : BaseDeepOneInit
    {
        public BBParameter<float> spitMinDistance;
        public BBParameter<Vector2> spitSpeedYLimit;
        public BBParameter<float> spitSpeedX;
        public BBParameter<float> spitCooldown;
        public BBParameter<DamageData> spitDamage;

        protected override EnemyData Init()
        {
            DeepOneSettings settings = GameSettings.Areas.Cave.DeepOne;
            SetupVariables(settings);
            
            return settings;
        }

        private void SetupVariables(DeepOneSettings settings)
        {
            SetupBaseVariables(settings);
            spitMinDistance.value = settings.SpitMinDistance;
            spitSpeedYLimit.value = settings.SpitSpeedYLimit;
            spitSpeedX.value = settings.SpitSpeedX;
            spitCooldown.value = settings.SpitCooldown;

            var agentTransform = agent.transform;
            // The stored damage is the value Setup returns for this agent's transform, not the
            // settings entry itself.
            spitDamage.value = settings.SpitDamage.Setup(agentTransform);
        }
    }
}
