/*
 * Prepares the Temple GiantRat's behaviour graph. It reads the animator's current speed multiplier
 * and its negation, merges the attack damage into the attack hit box, and copies the movement,
 * stomp, rock, club and death values into blackboard parameters. This happens inside Init, before
 * InitEnemy passes the returned settings to the agent.
 */
using Eltato.Data;
using UnityEngine;
using Eltato.BattleSystem;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
    public partial class GiantRatInit : InitEnemy
    {
        public BBParameter<Vector2> PatrolSpeedRange;
        public BBParameter<Vector2> FollowSpeedRange;
        public BBParameter<float> AttackDistance;
        public BBParameter<float> AttackCooldown;
        public BBParameter<float> RetreatTime;
        public BBParameter<float> StompDistance;
        public BBParameter<float> StompCooldown;
        public BBParameter<DamageData> RockDamageData;
        public BBParameter<float> RockSpeedX;
        public BBParameter<Vector2> RockSpeedYLimit;
        public BBParameter<float> ClubLifetime;
        public BBParameter<float> ClubTorque;
        public BBParameter<Vector2> ClubXRange;
        public BBParameter<Vector2> ClubYRange;
        public BBParameter<float> DeathWaitTime;
        public BBParameter<Animator> Animator;
        public BBParameter<float> SpeedMultiplier;
        public BBParameter<float> ReverseSpeedMultiplier;
        public BBParameter<HitBox> attackHitBox;

        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.Temple.GiantRat;

            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(GiantRatSettings settings)
        {
            // The value is read from the Animator's float parameter at the moment the task runs,
            // so the Animator parameter must already reference the rat's Animator. The line below
            // stores the same magnitude with the opposite sign, so 1.5 becomes -1.5.
            SpeedMultiplier.value = Animator.value.GetFloat("SpeedMultiplier");
            ReverseSpeedMultiplier.value = SpeedMultiplier.value * -1;

            PatrolSpeedRange.value = settings.PatrolSpeedRange;
            FollowSpeedRange.value = settings.FollowSpeedRange;

            // In this compound assignment, the HitBox + operator combines the current hit box with
            // the DamageData that Setup returns for this agent's transform, and the result
            // replaces the blackboard value.
            attackHitBox.value += settings.AttackDamageData.Setup(agent.transform);
            AttackDistance.value = settings.AttackDistance;
            AttackCooldown.value = settings.AttackCooldown;
            RetreatTime.value = settings.RetreatTime;

            StompDistance.value = settings.StompDistance;
            StompCooldown.value = settings.StompCooldown;

            RockDamageData.value = settings.RockDamageData.Setup(agent.transform);
            RockSpeedX.value = settings.RockSpeedX;
            RockSpeedYLimit.value = settings.RockSpeedYLimit;
            
            ClubLifetime.value = settings.ClubLifetime;
            ClubTorque.value = settings.ClubTorque;
            ClubXRange.value = settings.ClubXRange;
            ClubYRange.value = settings.ClubYRange;

            DeathWaitTime.value = settings.DeathWaitTime;
        }
    }
}
