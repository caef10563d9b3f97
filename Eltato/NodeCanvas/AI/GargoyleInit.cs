/*
 * Configures a gargoyle's behaviour tree from one of two settings entries, chosen by the
 * gargoyleType blackboard value. Init resolves the entry, and SetupVariables writes its values.
 * The trail generator is initialised, five air attack chances become an ordered list, and the
 * horizontal movement distance becomes a vector. Damage for the two fireball kinds and the claw is
 * built for this agent, and the chosen settings are returned as EnemyData.
 */
using System;
using System.Collections.Generic;
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using UnityEngine;
using Eltato.BattleSystem;
using Eltato.Effects;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
    public class GargoyleInit : InitEnemy
    {
        public BBParameter<float> idleTime;
        public BBParameter<float> clawMaxDistance;
        public BBParameter<List<float>> airAttackChances;
        public BBParameter<float> groundFireballChance;
        public BBParameter<Vector2> horizontalMovementDistance;
        public BBParameter<float> flightSpeed;
        public BBParameter<float> descentSpeed;
        public BBParameter<float> ascentSpeed;
        public BBParameter<float> shortDivePreparationSpeed;
        public BBParameter<float> delayBeforeShortDive;
        public BBParameter<float> shortDiveSpeed;
        public BBParameter<float> longDiveAscentSpeed;
        public BBParameter<float> longDiveSpeed;
        public BBParameter<float> delayBeforeLongDive;
        public BBParameter<float> airFireballSpeed;
        public BBParameter<float> airFireballOpeningAngle;
        public BBParameter<float> groundFireballSpeed;
        public BBParameter<float> groundFireballDelayToNext;
        public BBParameter<int> groundFireballCount;
        public BBParameter<float> deathDuration;
        public BBParameter<Vector2> deathExplosionArea;
        public BBParameter<float> deathFrequencyExplosion;
        public BBParameter<DamageData> airFireballDamage;
        public BBParameter<DamageData> groundFireballDamage;
        public BBParameter<GargoyleType> gargoyleType;
        public BBParameter<TrailGenerator> trailGenerator;
        public BBParameter<HitBox> clawHitBox;

        protected override EnemyData Init()
        {
            // gargoyleType must be set before Init runs. City and Cathedral each map to their own
            // area's settings, and any other value throws NotImplementedException before a single
            // blackboard value is written.
            GargoyleSettings settings = gargoyleType.value switch
            {
                GargoyleType.City => GameSettings.Areas.City.Gargoyle,
                GargoyleType.Cathedral => GameSettings.Areas.Cathedral.Gargoyle,
                _ => throw new NotImplementedException()
            };
            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(GargoyleSettings settings)
        {
            // The trail generator held by the blackboard is used directly, so a null value here
            // throws before anything else is set.
            trailGenerator.value.Init(settings.TrailData);
            idleTime.value = settings.IdleTime;
            clawMaxDistance.value = settings.ClawMaxDistance;
            // Positions carry meaning: 0 move, 1 short dive, 2 long dive, 3 air fireball, 4 land.
            // The ground fireball chance is kept apart as its own float, not in this list.
            airAttackChances.value = new List<float>
            {
                settings.MoveChance,
                settings.ShortDiveChance,
                settings.LongDiveChance,
                settings.AirFireballChance,
                settings.LandChance
            };
            groundFireballChance.value = settings.GroundFireballChance;
            // Only X carries the distance and Y is zero, so a HorizontalMovementDistance of 4
            // becomes (4, 0).
            horizontalMovementDistance.value = new Vector2(settings.HorizontalMovementDistance,0f);
            flightSpeed.value = settings.FlightSpeed;
            descentSpeed.value = settings.DescentSpeed;
            ascentSpeed.value = settings.AscentSpeed;
            shortDivePreparationSpeed.value = settings.ShortDivePreparationSpeed;
            delayBeforeShortDive.value = settings.DelayBeforeShortDive;
            shortDiveSpeed.value = settings.ShortDiveSpeed;
            longDiveAscentSpeed.value = settings.LongDiveAscentSpeed;
            longDiveSpeed.value = settings.LongDiveSpeed;
            delayBeforeLongDive.value = settings.DelayBeforeLongDive;
            airFireballSpeed.value = settings.AirFireballSpeed;
            airFireballOpeningAngle.value = settings.AirFireballOpeningAngle;
            groundFireballSpeed.value = settings.GroundFireballSpeed;
            groundFireballDelayToNext.value = settings.GroundFireballDelayToNext;
            groundFireballCount.value = settings.GroundFireballCount;
            deathDuration.value = settings.DeathDuration;
            deathExplosionArea.value = settings.DeathExplosionArea;
            deathFrequencyExplosion.value = settings.DeathFrequencyExplosion;

            // Fireball damage is stored as the value Setup returns. Claw damage is instead
            // combined into the claw hit box with HitBox's + operator and written back.
            var agentTransform = agent.transform;
            airFireballDamage.value = settings.AirFireballDamage.Setup(agentTransform);
            groundFireballDamage.value = settings.GroundFireballDamage.Setup(agentTransform);
            clawHitBox.value += settings.ClawDamage.Setup(agentTransform);
        }
    }
}
