/*
 * Sets up the Temple Snake. It copies the attack cooldown and death wait time into the blackboard
 * and merges the attack damage, set up with the agent's transform, into the attack hit box.
 */
using Eltato.Data;
using UnityEngine;
using Eltato.BattleSystem;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
    public partial class SnakeInit : InitEnemy
    {
        public BBParameter<float> attackCooldown;
        public BBParameter<float> deathWaitTime;
        public BBParameter<HitBox> attackHitBox;

        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.Temple.Snake;

            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(SnakeSettings settings)
        {
            attackCooldown.value = settings.AttackCooldown;

            attackHitBox.value += settings.AttackDamageData.Setup(agent.transform);

            deathWaitTime.value = settings.DeathWaitTime;
        }
    }
}
