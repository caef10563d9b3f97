/*
 * Loads the Cathedral meteor mage settings into the behaviour tree's blackboard and returns them
 * as EnemyData. SetupVariables writes follow and chase distances, movement curves and area, shot
 * and meteor attack values, two knockback profiles, and return, death and disappear values, then
 * initialises the trail generator last. The chase range is the only derived value; two damage
 * values are built for this agent, and the rest are assigned one to one.
 */
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Effects;
using Eltato.NodeCanvas.AI;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    public class MeteorMageInit : InitEnemy
    {
        public BBParameter<float> StartFollowDistance;
        public BBParameter<float> ChaseRange;
        public BBParameter<float> UpdateFlipTimer;
        public BBParameter<DamageData> ShotAttackDamageData;
        public BBParameter<DamageData> MeteorAttackDamageData;
        public BBParameter<AnimationCurve> CurveX;
        public BBParameter<AnimationCurve> CurveY;
        public BBParameter<Vector2> AreaOffset;
        public BBParameter<Vector2> MoveAreaSize;
        public BBParameter<float> MoveTime;
        public BBParameter<float> ShotCooldown;
        public BBParameter<float> ShotDuration;
        public BBParameter<float> ShotSpeed;
        public BBParameter<float> ShotCastTime;
        public BBParameter<AnimationCurve> KnockbackCurve;
        public BBParameter<float> KnockbackDistance;
        public BBParameter<float> KnockbackTime;
        public BBParameter<AnimationCurve> ShotKnockbackCurve;
        public BBParameter<float> ShotKnockbackDistance;
        public BBParameter<float> ShotKnockbackTime;
        public BBParameter<Vector2> MeteorSpawnDistance;
        public BBParameter<Vector2> MeteorSpawnAreaSize;
        public BBParameter<float> MeteorChance;
        public BBParameter<float> MeteorSpeed;
        public BBParameter<int> MeteorsAmount;
        public BBParameter<float> MeteorCastTime;
        public BBParameter<float> MeteorCooldown;
        public BBParameter<float> TimeBetweenMeteors;
        public BBParameter<float> ReturnSpeed;
        public BBParameter<float> WaitTime;
        public BBParameter<float> DeathSpeed;
        public BBParameter<float> DeathGravity;
        public BBParameter<float> DisappearTime;
        public BBParameter<TrailGenerator> trailGenerator;

        protected override EnemyData Init()
        {
            // Every meteor mage reads the Cathedral entry; no per-instance choice of area is made.
            MeteorMageSettings settings = GameSettings.Areas.Cathedral.MeteorMage;
            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(MeteorMageSettings settings)
        {
            StartFollowDistance.value = settings.StartFollowDistance;
            // Chase range is the follow distance plus an extra margin: a StartFollowDistance of 5
            // and a ChaseRangeExtraDistance of 2 give 7. While the margin is not negative, the
            // chase range is never below the follow distance.
            ChaseRange.value = settings.StartFollowDistance + settings.ChaseRangeExtraDistance;
            UpdateFlipTimer.value = settings.UpdateFlipTimer;
            
            // Both damage values come from Setup with this agent's transform, and agent.transform
            // is read once for each call.
            ShotAttackDamageData.value = settings.ShotAttackDamageData.Setup(agent.transform);
            MeteorAttackDamageData.value = settings.MeteorAttackDamageData.Setup(agent.transform);
            
            CurveX.value = settings.CurveX;
            CurveY.value = settings.CurveY;
            AreaOffset.value = settings.AreaOffset;
            MoveAreaSize.value = settings.MoveAreaSize;
            MoveTime.value = settings.MoveTime;
            
            ShotCooldown.value = settings.ShotCooldown;
            ShotDuration.value = settings.ShotDuration;
            ShotSpeed.value = settings.ShotSpeed;
            ShotCastTime.value = settings.ShotCastTime;
            
            // Two knockback profiles are kept apart: this group and the Shot-prefixed one below
            // each take their own curve, distance and time from settings.
            KnockbackCurve.value = settings.KnockbackCurve;
            KnockbackDistance.value = settings.KnockbackDistance;
            KnockbackTime.value = settings.KnockbackTime;
            
            ShotKnockbackCurve.value = settings.ShotKnockbackCurve;
            ShotKnockbackDistance.value = settings.ShotKnockbackDistance;
            ShotKnockbackTime.value = settings.ShotKnockbackTime;
            
            MeteorSpawnDistance.value = settings.MeteorSpawnDistance;
            MeteorSpawnAreaSize.value = settings.MeteorSpawnAreaSize;
            MeteorChance.value = settings.MeteorChance;
            MeteorSpeed.value = settings.MeteorSpeed;
            MeteorsAmount.value = settings.MeteorsAmount;
            MeteorCastTime.value = settings.MeteorCastTime;
            MeteorCooldown.value = settings.MeteorCooldown;
            TimeBetweenMeteors.value = settings.TimeBetweenMeteors;
            
            ReturnSpeed.value = settings.ReturnSpeed;
            WaitTime.value = settings.WaitTime;
            
            DeathSpeed.value = settings.DeathSpeed;
            DeathGravity.value = settings.DeathGravity;

            DisappearTime.value = settings.DisappearTime;
            
            // Trail setup runs after every blackboard write, so a missing trail generator throws
            // only once all the values above are already stored.
            trailGenerator.value.Init(settings.TrailData);
        }
    }
}
