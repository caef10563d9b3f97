/*
 * Reads the City area's bandit settings and writes them into the behaviour tree's blackboard
 * parameters. Init fetches the settings, SetupVariables pushes each value into its bound
 * BBParameter, and the same settings object goes back to the caller as EnemyData. Only one value
 * is not a plain assignment: the trail generator held by the blackboard is initialised with the
 * settings' trail data.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using Eltato.Effects;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    public class BanditInit : InitEnemy
    {
        public BBParameter<float> deathDuration;
        public BBParameter<float> flipUdpateTime;
        public BBParameter<float> patrolTimeToTurn;
        public BBParameter<Vector2> patrolSpeedRange;
        public BBParameter<Vector2> followSpeedRange;
        public BBParameter<Vector2> runSpeedRange;
        public BBParameter<int> smallJumpsAmount;
        public BBParameter<Vector2> smallJumpXRange;
        public BBParameter<Vector2> smallJumpYRange;
        public BBParameter<Vector2> bigJumpXRange;
        public BBParameter<Vector2> bigJumpYRange;
        public BBParameter<AnimationCurve> dashCurve;
        public BBParameter<float> dashDuration;
        public BBParameter<float> dashDistance;
        public BBParameter<Vector2> stealPercentage;
        public BBParameter<TrailGenerator> trailGenerator;

        protected override EnemyData Init()
        {
            // Settings come from the global GameSettings tree, so every BanditInit reads the same
            // City entry and nothing here depends on the agent.
            BanditSettings settings = GameSettings.Areas.City.Bandit;
            SetupVariables(settings);
            
            return settings;
        }

        private void SetupVariables(BanditSettings settings)
        {
            deathDuration.value = settings.DeathDuration;
            flipUdpateTime.value = settings.FlipUpdateTime;
            patrolTimeToTurn.value = settings.PatrolTimeToTurn;
            patrolSpeedRange.value = settings.PatrolSpeedRange;
            followSpeedRange.value = settings.FollowSpeedRange;
            runSpeedRange.value = settings.RunSpeedRange;
            smallJumpsAmount.value = settings.SmallJumpsAmount;
            smallJumpXRange.value = settings.SmallJumpXRange;
            smallJumpYRange.value = settings.SmallJumpYRange;
            bigJumpXRange.value = settings.BigJumpXRange;
            bigJumpYRange.value = settings.BigJumpYRange;
            dashCurve.value = settings.DashCurve;
            dashDuration.value = settings.DashDuration;
            dashDistance.value = settings.DashDistance;
            stealPercentage.value = settings.StealPercentage;
            // Init is called on the component the blackboard parameter points to, so that
            // parameter must already hold a TrailGenerator or this line throws a
            // NullReferenceException.
            trailGenerator.value.Init(settings.TrailData);
        }
    }
}
