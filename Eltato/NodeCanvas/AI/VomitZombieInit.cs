/*
 * Sets up the Forest VomitZombie. It copies the patrol range, grunt wait time, vomit speed ranges
 * and cooldown into the blackboard, then stores the vomit damage after Setup with the agent's
 * transform.
 */
using Eltato.Data;
using Eltato.BattleSystem;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    public partial class VomitZombieInit : InitEnemy
    {
        public BBParameter<Vector2> patrolSpeedRange;
        public BBParameter<float> gruntWaitTime;
        public BBParameter<Vector2> vomitSpeedYLimitRange;
        public BBParameter<Vector2> vomitSpeedXRange;
        public BBParameter<float> vomitCooldown;
        public BBParameter<DamageData> vomitDamage;

        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.Forest.VomitZombie;

            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(VomitZombieSettings settings)
        {
            patrolSpeedRange.value = settings.PatrolSpeedRange;
            gruntWaitTime.value = settings.GruntWaitTime;
            vomitSpeedYLimitRange.value = settings.VomitSpeedYLimitRange;
            vomitSpeedXRange.value = settings.VomitSpeedXRange;
            vomitCooldown.value = settings.VomitCooldown;

            // Here the damage goes into a DamageData parameter rather than being merged into a
            // HitBox, so the graph reads the set-up value directly.
            vomitDamage.value = settings.VomitDamage.Setup(agent.transform);
        }
    }
}
