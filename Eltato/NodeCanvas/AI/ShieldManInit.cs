/*
 * Copies the City shield man settings into blackboard parameters, returning them as EnemyData.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using UnityEngine;
using Eltato.BattleSystem;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
    public class ShieldManInit : InitEnemy
    {
        public BBParameter<float> speed;
        public BBParameter<float> slowdownAceleration;
        public BBParameter<float> attachChance;
        public BBParameter<float> timeBetweenAttacks;
        public BBParameter<DamageData> fireballDamage;
        public BBParameter<Vector2> fireBallVelocity;
        public BBParameter<Vector2> shieldParticleVelocity;
        public BBParameter<Vector2> wheelParticleVelocity;
        public BBParameter<float> deathElementsLifetime;

        protected override EnemyData Init()
        {
            ShieldManSettings settings = GameSettings.Areas.City.ShieldMan;
            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(ShieldManSettings settings)
        {
            speed.value = settings.Speed;
            slowdownAceleration.value = settings.SlowdownAceleration;
            // attachChance receives AttackChance, and timeBetweenAttacks receives
            // TimeBetweenAttackChecks. The names differ, but each value is assigned unchanged.
            attachChance.value = settings.AttackChance;
            timeBetweenAttacks.value = settings.TimeBetweenAttackChecks;
            // Fireball damage is assigned straight from settings, with no Setup call for this
            // agent's transform.
            fireballDamage.value = settings.FireBallDamage;
            // The fireball, shield particle and wheel particle velocities are full Vector2 values
            // from settings, with no widening from a single float.
            fireBallVelocity.value = settings.FireBallVelocity;
            shieldParticleVelocity.value = settings.ShieldParticleVelocity;
            wheelParticleVelocity.value = settings.WheelParticleVelocity;
            deathElementsLifetime.value = settings.DeathElementsLifetime;
        }
    }
}
