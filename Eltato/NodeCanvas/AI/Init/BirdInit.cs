/*
 * Loads the bird's tuning from the FloatLands area of GameSettings and writes it into the graph's
 * blackboard parameters, including setting up its trail generator. Init fetches the settings and
 * SetupVariables copies them across. Only the stop-follow distance is derived rather than copied
 * straight from a settings field.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using Eltato.Effects;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI.Init
{
    public class BirdInit : InitEnemy
    {
        public BBParameter<float> StartFollowDistance;
        public BBParameter<float> CooldownTime;
        public BBParameter<AnimationCurve> PatrolCurve;
        public BBParameter<float> MoveTime;
        public BBParameter<float> PatrolRadius;
        public BBParameter<float> IdleTime;
        public BBParameter<Vector2> FollowSpeedRange;
        public BBParameter<float> AverageBirdHeight;
        public BBParameter<float> AverageBirdXDistance;
        public BBParameter<float> RandomPositionRadius;
        public BBParameter<float> ScreamParticlesDuration;
        public BBParameter<float> AttackSpeed;
        public BBParameter<float> AttackDistance;
        public BBParameter<float> FallGravity;
        public BBParameter<float> DisappearTime;
        public BBParameter<float> StopFollowDistance;
        public BBParameter<TrailGenerator> trailGenerator;

        protected override EnemyData Init()
        {
            BirdSettings settings = GameSettings.Areas.FloatLands.Bird;
            SetupVariables(settings);
            return settings;
        }

        private void SetupVariables(BirdSettings settings)
        {
            StartFollowDistance.value = settings.StartFollowDistance;
            // This reads the start distance set on the line above, so the two lines must stay in
            // this order. For example, a start of 5 and an extra of 2 give a stop distance of 7.
            // While the extra is not negative, the stop distance is never below the start
            // distance.
            StopFollowDistance.value = StartFollowDistance.value + settings.StopFollowExtraDistance;
            CooldownTime.value = settings.CooldownTime;
            PatrolCurve.value = settings.PatrolCurve;
            MoveTime.value = settings.MoveTime;
            PatrolRadius.value = settings.PatrolRadius;
            IdleTime.value = settings.IdleTime;
            FollowSpeedRange.value = settings.FollowSpeedRange;
            AverageBirdHeight.value = settings.AverageBirdHeight;
            AverageBirdXDistance.value = settings.AverageBirdXDistance;
            RandomPositionRadius.value = settings.RandomPositionRadius;
            ScreamParticlesDuration.value = settings.ScreamParticlesDuration;
            AttackSpeed.value = settings.AttackSpeed;
            AttackDistance.value = settings.AttackDistance;
            FallGravity.value = settings.FallGravity;
            DisappearTime.value = settings.DisappearTime;
            // The trail generator must already be bound on the blackboard, because it is
            // initialised in place with the settings' trail data rather than replaced. If the
            // parameter is unbound, this call throws.
            trailGenerator.value.Init(settings.TrailData);
        }
    }
}
