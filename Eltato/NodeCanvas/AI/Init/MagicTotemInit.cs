/*
 * Configures the magic totem from the Forest area of GameSettings. It sets physics gravity, attack
 * cooldown and attack velocity, and damage data bound to its transform.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using Eltato.BattleSystem;
using UnityEngine;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI.Init
{
    public class MagicTotemInit : InitEnemy
    {
        public BBParameter<float> attackCooldown;
        public BBParameter<float> attackVelocity;
        public BBParameter<DamageData> attackDamage;
        public BBParameter<Rigidbody2D> rigidbody2d;

        protected override EnemyData Init()
        {
            MagicTotemSettings settings = GameSettings.Areas.Forest.MagicTotem;
            SetupVariables(settings);
            return settings;
        }

        private void SetupVariables(MagicTotemSettings settings)
        {
            // Gravity is written straight onto the Rigidbody2D component rather than into a
            // blackboard value, so it acts on the physics body at once. The parameter must be
            // bound, or this line throws.
            rigidbody2d.value.gravityScale = settings.Gravity;
            attackCooldown.value = settings.AttackCooldown;
            attackVelocity.value = settings.AttackkVelocity;
            Transform agentTransform = agent.transform;
            attackDamage.value = settings.AttackDamage.Setup(agentTransform);
        }
    }
}
