/*
 * Sets up the plant woman's root and spit attacks from the Forest area of GameSettings.
 * SetupVariables copies the timings and binds the root and spit damage to the agent's transform.
 * It also gives every root hit box root damage and stores the last root animator in the list as
 * its own blackboard value.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using UnityEngine;
using Eltato.BattleSystem;
using NodeCanvas.Framework;
using System.Collections.Generic;

namespace Eltato.NodeCanvas.AI.Init
{
    public class PlantWomanInit : InitEnemy
    {
        public BBParameter<float> rootParticlesPreDelay;
        public BBParameter<float> rootAttackCooldown;
        public BBParameter<float> delayBeginRootAttack;
        public BBParameter<float> delayBetweenRoots;
        public BBParameter<DamageData> rootDamage;
        public BBParameter<float> spitAttackCooldown;
        public BBParameter<float> spitAttackDistance;
        public BBParameter<float> spitSeedX;
        public BBParameter<Vector2> spitSeedYLimit;
        public BBParameter<DamageData> spitDamage;
        public BBParameter<float> deathWaitTime;
        public BBParameter<HitBox[]> rootHitBoxList;
        public BBParameter<Animator> lastRoot;
        public BBParameter<List<Animator>> rootAnimatorList;

        protected override EnemyData Init()
        {
            PlantWomanSettings settings = GameSettings.Areas.Forest.PlantWoman;
            SetupVariables(settings);
            return settings;
        }

        private void SetupVariables(PlantWomanSettings settings)
        {
            rootParticlesPreDelay.value = settings.RootParticlesPreDelay;
            rootAttackCooldown.value = settings.RootAttackCooldown;
            delayBeginRootAttack.value = settings.DelayBeginRootAttack;
            delayBetweenRoots.value = settings.DelayBetweenRoots;
            Transform agentTransform = agent.transform;
            rootDamage.value = settings.RootDamage.Setup(agentTransform);
            // An empty hit box array skips the loop. Each entry receives damage from its own Setup
            // call, combined in through HitBox's + operator and written back into the array slot.
            for (int i = 0; i < rootHitBoxList.value.Length; i++)
            {
                rootHitBoxList.value[i] += settings.RootDamage.Setup(agentTransform);
            }
            // The list must hold at least one animator. With an empty list the index is -1 and the
            // indexer throws. With five animators, for example, lastRoot gets the one at index 4.
            lastRoot.value = rootAnimatorList.value[rootAnimatorList.value.Count - 1];
            spitAttackCooldown.value = settings.SpitAttackCooldown;
            spitAttackDistance.value = settings.SpitAttackDistance;
            spitSeedX.value = settings.SpitSeedX;
            spitSeedYLimit.value = settings.SpitSeedYLimit;
            spitDamage.value = settings.SpitDamage.Setup(agentTransform);
            deathWaitTime.value = settings.DeathWaitTime;
        }
    }
}
