/*
 * Loads the City big mouth settings into blackboard parameters, attaches the attack damage to the
 * agent's attack hit box, and returns the settings as EnemyData.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using Eltato.BattleSystem;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    public class BigMouthInit : InitEnemy
    {
        public BBParameter<float> attackCooldown;
        public BBParameter<Vector2> explosionAreaSize;
        public BBParameter<float> spawnExplosionWaitTime;
        public BBParameter<float> deathDuration;
        public BBParameter<HitBox> attackHitbox;

        protected override EnemyData Init()
        {
            BigMouthSettings settings = GameSettings.Areas.City.BigMouth;
            SetupVariables(settings);
            
            return settings;
        }

        private void SetupVariables(BigMouthSettings settings)
        {
            attackCooldown.value = settings.AttackCooldown;
            
            // Setup is given this agent's transform, and its result is combined with the current
            // hit box by HitBox's + operator. The combined value is written back to the
            // blackboard.
            attackHitbox.value += settings.AttackDamageData.Setup(agent.transform);
            
            explosionAreaSize.value = settings.ExplosionAreaSize;
            spawnExplosionWaitTime.value = settings.SpawnExplosionWaitTime;
            deathDuration.value = settings.DeathDuration;
        }
    }
}
