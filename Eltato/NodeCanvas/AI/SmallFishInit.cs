/*
 * Copies the Cave small fish settings into blackboard parameters and returns them as EnemyData.
 * These are the patrol speed, attack cooldown, jump speed range, three gravity values and the fall
 * velocity cap.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    public class SmallFishInit : InitEnemy
    {
        public BBParameter<float> patrolSpeed;
        public BBParameter<float> attackCooldown;
        public BBParameter<Vector2> jumpSpeedRange;
        public BBParameter<float> jumpGravity;
        public BBParameter<float> fallGravity;
        public BBParameter<float> maxFallVelocity;
        public BBParameter<float> bouyanceGravity;

        protected override EnemyData Init()
        {
            SmallFishSettings settings = GameSettings.Areas.Cave.SmallFish;
            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(SmallFishSettings settings)
        {
            // Each value is assigned unchanged from settings; nothing is combined or derived, so
            // the blackboard holds exactly the configured numbers.
            patrolSpeed.value = settings.patrolSpeed;
            attackCooldown.value = settings.attackCooldown;
            jumpSpeedRange.value = settings.jumpSpeedRange;
            jumpGravity.value = settings.jumpGravity;
            fallGravity.value = settings.fallGravity;
            maxFallVelocity.value = settings.maxFallVelocity;
            bouyanceGravity.value = settings.bouyanceGravity;
        }
    }
}
