/*
 * Sets up the Forest TongueZombie. It copies the patrol range, attack cooldown and grunt wait
 * time, and uses the attack damage twice.
 */
using Eltato.Data;
using Eltato.BattleSystem;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    public partial class TongueZombieInit : InitEnemy
    {
        public BBParameter<Vector2> patrolSpeedRange;
        public BBParameter<float> attackCooldown;
        public BBParameter<DamageData> attackDamage;
        public BBParameter<float> gruntWaitTime;
        public BBParameter<HitBox> attackHitBox;

        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.Forest.TongueZombie;

            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(TongueZombieSettings settings)
        {
            patrolSpeedRange.value = settings.PatrolSpeedRange;
            attackCooldown.value = settings.AttackCooldown;
            // The blackboard gets the attack damage exactly as stored in the settings, while the
            // hit box further down receives the result of Setup with the agent's transform.
            attackDamage.value = settings.AttackDamage;
            
            gruntWaitTime.value = settings.GruntWaitTime;

            var transform = agent.transform;
            attackHitBox.value += settings.AttackDamage.Setup(transform);
        }
    }
}
