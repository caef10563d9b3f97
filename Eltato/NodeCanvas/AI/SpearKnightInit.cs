/*
 * Sets up the Cathedral spear knight. Both attack hit boxes receive damage built from one settings
 * entry, then patrol, cooldown, idle, death and step-count values are written, and the settings
 * are returned as EnemyData.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using Eltato.BattleSystem;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    public class SpearKnightInit : InitEnemy
    {
        public BBParameter<Vector2> PatrolSpeedRange;
        public BBParameter<float> HorCooldown;
        public BBParameter<float> VerCooldown;
        public BBParameter<float> IdleTime;
        public BBParameter<float> DeathWaitTime;
        public BBParameter<int> MinSteps;
        public BBParameter<int> MaxSteps;
        public BBParameter<HitBox> VerticalAttackHitbox;
        public BBParameter<HitBox> HorizontalAttackHitbox;

        /// <summary>
        /// Gives MinSteps and MaxSteps defaults of 1 and 3 through the implicit conversion to
        /// BBParameter&lt;int&gt;. SetupVariables later overwrites both with settings values.
        /// </summary>
        public SpearKnightInit()
        {
            MinSteps = 1;
            MaxSteps = 3;
        }

        protected override EnemyData Init()
        {
            SpearKnightSettings settings = GameSettings.Areas.Cathedral.SpearKnight;
            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(SpearKnightSettings settings)
        {
            var agentTransform = agent.transform;
            // AttackDamageData is set up twice, once per hit box, and each result is added with
            // HitBox's + operator. The vertical and horizontal attacks therefore deal damage from
            // the same settings.
            VerticalAttackHitbox.value += settings.AttackDamageData.Setup(agentTransform);
            HorizontalAttackHitbox.value += settings.AttackDamageData.Setup(agentTransform);
            
            PatrolSpeedRange.value = settings.PatrolSpeedRange;
            
            HorCooldown.value = settings.HorCooldown;
            VerCooldown.value = settings.VerCooldown;

            IdleTime.value = settings.IdleTime;
            DeathWaitTime.value = settings.DeathWaitTime;

            MinSteps.value = settings.MinSteps;
            MaxSteps.value = settings.MaxSteps;
        }
    }
}
