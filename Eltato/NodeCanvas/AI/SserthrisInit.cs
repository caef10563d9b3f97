/*
 * Prepares the Temple Sserthris graph. Before any blackboard value is written, it initialises the
 * trail generator and the second-stage colour lerp. It then copies distance, movement and dodge
 * values for two stages, builds one list of attack chances per stage, negates the dodge speed and
 * feeds each damage entry into its hit box or parameter. Init runs this before returning the
 * settings, which InitEnemy passes to the agent's Setup.
 */
using System.Collections.Generic;
using Eltato.Data;
using UnityEngine;
using Eltato.BattleSystem;
using Eltato.Effects;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
    public partial class SserthrisInit : InitEnemy
    {
        public BBParameter<Vector2> averageDistance;
        public BBParameter<float> healthPercentageSecondStage;
        public BBParameter<float> distanceToAttack;
        public BBParameter<List<float>> chancesStageA;
        public BBParameter<List<float>> chancesStageB;
        public BBParameter<float> dodgeChanceStageA;
        public BBParameter<float> dodgeChanceStageB;
        public BBParameter<float> moveBackChanceStageA;
        public BBParameter<float> moveBackChanceStageB;
        public BBParameter<float> idleTimeStageA;
        public BBParameter<float> forwardSpeedStageA;
        public BBParameter<float> backwardSpeedStageA;
        public BBParameter<float> idleTimeStageB;
        public BBParameter<float> forwardSpeedStageB;
        public BBParameter<float> backwardSpeedStageB;
        public BBParameter<float> dodgeMinDistanceFromPlayer;
        public BBParameter<float> dodgeSpeed;
        public BBParameter<float> dodgeDuration;
        public BBParameter<float> delayAfterDodge;
        public BBParameter<float> corneredDistance;
        public BBParameter<float> delayAfterDash;
        public BBParameter<float> dashSpeed;
        public BBParameter<float> spitGravity;
        public BBParameter<float> spitSpeed;
        public BBParameter<Vector2> spitYRange;
        public BBParameter<float> bladeSpeed;
        public BBParameter<float> bladeWaitingTime;
        public BBParameter<DamageData> spitDamage;
        public BBParameter<TrailGenerator> trailGenerator;
        public BBParameter<ColorLerp> colorLerp;
        public BBParameter<HitBox> verticalHitBox;
        public BBParameter<HitBox> horizontalHitBox;
        public BBParameter<HitBox> tailHitBox;
        public BBParameter<HitBox> bladeHitBox;

        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.Temple.Sserthris;

            SetupVariables(settings);

            return settings;
        }
        
        private void SetupVariables(SserthrisSettings settings)
        {
            trailGenerator.value.Init(settings.TrailData);
            // ColorLerp.Setup gets the second-stage colour settings and the lerp duration, and is
            // called on the instance the parameter already holds.
            colorLerp.value.Setup(settings.SecondStageColorLerp, settings.ColorLerpDuration);
            
            averageDistance.value = settings.AverageDistance;
            // The raw percentage is stored here; unlike AberrationInit, no health amount is
            // derived from it.
            healthPercentageSecondStage.value = settings.HealthPercentageSecondStage;
            distanceToAttack.value = settings.DistanceToAttack;
            // A new list is built on every run, in a fixed order: index 0 is the vertical attack,
            // 1 the horizontal attack, 2 the tail and 3 the spit. Any task that picks an attack by
            // index depends on this order.
            chancesStageA.value = new List<float>
            {
                settings.VerticalAttackChanceStageA, 
                settings.HorizontalAttackChanceStageA, 
                settings.TailChanceStageA, 
                settings.SpitChance
            };
            // Stage B keeps the same first three slots, but index 3 holds the blade-throw chance
            // instead of spit, so index 3 means a different attack in each stage.
            chancesStageB.value = new List<float>
            {
                settings.VerticalAttackChanceStageB, 
                settings.HorizontalAttackChanceStageB, 
                settings.TailChanceStageB, 
                settings.ThrowBladeChance
            };
            
            dodgeChanceStageA.value = settings.DodgeChanceStageA;
            dodgeChanceStageB.value = settings.DodgeChanceStageB;
            moveBackChanceStageA.value = settings.MoveBackChanceStageA;
            moveBackChanceStageB.value = settings.MoveBackChanceStageB;
            
            idleTimeStageA.value = settings.IdleTimeStageA;
            forwardSpeedStageA.value = settings.ForwardSpeedStageA;
            backwardSpeedStageA.value = settings.BackwardSpeedStageA;
            
            idleTimeStageB.value = settings.IdleTimeStageB;
            forwardSpeedStageB.value = settings.ForwardSpeedStageB;
            backwardSpeedStageB.value = settings.BackwardSpeedStageB;

            dodgeMinDistanceFromPlayer.value = settings.DodgeMinDistanceFromPlayer;
            // The dodge speed is stored negated: a DodgeSpeed of 8 is written as -8, and a
            // negative setting would come out positive.
            dodgeSpeed.value = -settings.DodgeSpeed;
            dodgeDuration.value = settings.DodgeDuration;
            delayAfterDodge.value = settings.DelayAfterDodge;
            corneredDistance.value = settings.CorneredDistance;

            delayAfterDash.value = settings.DelayAfterDash;
            dashSpeed.value = settings.DashSpeed;

            spitGravity.value = settings.SpitGravity;
            spitSpeed.value = settings.SpitSpeed;
            spitYRange.value = settings.SpitYRange;

            bladeSpeed.value = settings.BladeSpeed;
            bladeWaitingTime.value = settings.BladeWaitingTime;

            // The agent's transform is fetched once and passed to each Setup call. Four damage
            // entries go into hit boxes through the HitBox + operator, while the spit damage is
            // stored directly as a DamageData value.
            var transform = agent.transform;
            verticalHitBox.value += settings.VerticalDamage.Setup(transform);
            horizontalHitBox.value += settings.HorizontalDamage.Setup(transform);
            tailHitBox.value += settings.TailDamage.Setup(transform);
            bladeHitBox.value += settings.BladeDamage.Setup(transform);
            spitDamage.value = settings.SpitDamage.Setup(transform);
        }
    }
}
