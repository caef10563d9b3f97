/*
 * Configures the flame totem from the Forest area of GameSettings. It sets its Rigidbody2D gravity
 * and attack cooldown, and the damage data that is used both as a blackboard value and inside its
 * attack hit box.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using Eltato.BattleSystem;
using UnityEngine;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI.Init
{
    public class FlameTotemInit : InitEnemy
    {
        public BBParameter<float> attackCooldown;
        public BBParameter<DamageData> attackDamage;
        public BBParameter<Rigidbody2D> rigidbody2d;
        public BBParameter<HitBox> attackHitBox;

        protected override EnemyData Init()
        {
            FlameTotemSettings settings = GameSettings.Areas.Forest.FlameTotem;
            SetupVariables(settings);
            return settings;
        }

        private void SetupVariables(FlameTotemSettings settings)
        {
            rigidbody2d.value.gravityScale = settings.Gravity;
            attackCooldown.value = settings.AttackCooldown;
            Transform agentTransform = agent.transform;
            attackDamage.value = settings.AttackDamage.Setup(agentTransform);
            // Setup is called a second time with the same transform. The hit box is therefore fed
            // from its own Setup call rather than from attackDamage.value.
            attackHitBox.value += settings.AttackDamage.Setup(agentTransform);
        }
    }
}
