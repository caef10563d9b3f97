/*
 * Prepares the Cathedral sword knight's blackboard and returns the settings as EnemyData. Patrol
 * and alert movement, close and magic attack values and the death wait come from settings. The
 * speed multiplier and its negation come from the animator, and damage for both attacks is built
 * for this agent.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using UnityEngine;
using Eltato.BattleSystem;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
    public class SwordKnightInit : InitEnemy
    {
        public BBParameter<Vector2> patrolSpeedRange;
        public BBParameter<Vector2> alertSpeedRange;
        public BBParameter<float> alertMoveTime;
        public BBParameter<float> alertIdleTime;
        public BBParameter<float> closeAttackDistance;
        public BBParameter<float> closeAttackCooldown;
        public BBParameter<DamageData> magicDamageData;
        public BBParameter<float> magicAttackLifetime;
        public BBParameter<float> magicAttackSpeed;
        public BBParameter<float> magicAttackCooldown;
        public BBParameter<float> magicAttackMinDistance;
        public BBParameter<float> deathWaitTime;
        public BBParameter<float> speedMultiplier;
        public BBParameter<Animator> animator;
        public BBParameter<float> reverseSpeedMultiplier;
        public BBParameter<HitBox> closeAttackHitbox;

        protected override EnemyData Init()
        {
            SwordKnightSettings settings = GameSettings.Areas.Cathedral.SwordKnight;
            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(SwordKnightSettings settings)
        {
            // Read once and used by both Setup calls below.
            Transform agentTransform = agent.transform;
            patrolSpeedRange.value = settings.PatrolSpeedRange;
            // Read from the animator's current "SpeedMultiplier" float; the reverse is its
            // negation, so 1.5 gives -1.5.
            speedMultiplier.value = animator.value.GetFloat("SpeedMultiplier");
            reverseSpeedMultiplier.value = speedMultiplier.value * -1f;
            alertSpeedRange.value = settings.AlertSpeedRange;
            alertMoveTime.value = settings.AlertMoveTime;
            alertIdleTime.value = settings.AlertIdleTime;
            // Close attack damage joins the close attack hit box through HitBox's + operator,
            // while magic damage is stored as the value Setup returns.
            closeAttackHitbox.value += settings.CloseAttackDamageData.Setup(agentTransform);
            closeAttackDistance.value = settings.CloseAttackDistance;
            closeAttackCooldown.value = settings.CloseAttackCooldown;
            magicDamageData.value = settings.MagicDamageData.Setup(agentTransform);
            magicAttackLifetime.value = settings.MagicAttackLifetime;
            magicAttackSpeed.value = settings.MagicAttackSpeed;
            magicAttackCooldown.value = settings.MagicAttackCooldown;
            // The magic minimum distance is assigned unchanged; no relation to closeAttackDistance
            // is enforced here.
            magicAttackMinDistance.value = settings.MagicAttackMinDistance;
            deathWaitTime.value = settings.DeathWaitTime;
        }
    }
}
