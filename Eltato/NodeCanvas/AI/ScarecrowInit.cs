/*
 * Sets up the City scarecrow's blackboard and returns the settings as EnemyData. Movement,
 * retreat, summoning and crow values come from settings, while the speed multiplier is read from
 * the animator.
 */
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using UnityEngine;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
    public class ScarecrowInit : InitEnemy
    {
        public BBParameter<Vector2> PatrolSpeedRange;
        public BBParameter<Vector2> FollowSpeedRange;
        public BBParameter<float> DeathWaitTime;
        public BBParameter<float> UpdateFollowDirection;
        public BBParameter<float> RetreatTime;
        public BBParameter<float> SpawnWaitTimeAfterSummon;
        public BBParameter<float> WaitTimeBetweenSpawns;
        public BBParameter<float> CooldownTime;
        public BBParameter<DamageData> CrowDamageData;
        public BBParameter<float> CrowLifetime;
        public BBParameter<Vector2> CrowSpeedRange;
        public BBParameter<float> SpeedMultiplier;
        public BBParameter<Animator> AnimatorController;

        protected override EnemyData Init()
        {
            // Always the City entry; there is no per-instance choice of area.
            ScarecrowSettings settings = GameSettings.Areas.City.Scarecrow;
            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(ScarecrowSettings settings)
        {
            PatrolSpeedRange.value = settings.PatrolSpeedRange;
            FollowSpeedRange.value = settings.FollowSpeedRange;
            DeathWaitTime.value = settings.DeathWaitTime;
            UpdateFollowDirection.value = settings.UpdateFollowDirection;
            RetreatTime.value = settings.RetreatTime;
            // Taken from the animator's current "SpeedMultiplier" float, not from settings, so it
            // reflects whatever the Animator holds at this point. AnimatorController must be bound
            // or this line throws.
            SpeedMultiplier.value = AnimatorController.value.GetFloat("SpeedMultiplier");
            SpawnWaitTimeAfterSummon.value = settings.SpawnWaitTimeAfterSummon;
            WaitTimeBetweenSpawns.value = settings.WaitTimeBetweenSpawns;
            CooldownTime.value = settings.CooldownTime;
            // Crow damage is assigned directly from settings, with no Setup call for this agent.
            CrowDamageData.value = settings.CrowDamageData;
            CrowLifetime.value = settings.CrowLifetime;
            CrowSpeedRange.value = settings.CrowSpeedRange;
        }
    }
}
