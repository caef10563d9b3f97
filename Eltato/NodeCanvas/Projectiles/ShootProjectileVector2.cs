    /*
     * A NodeCanvas action whose agent is the Projectile itself. It shoots that agent with a
     * Vector2 velocity and new Damage built from the blackboard data, then ends successfully.
     */
    using UnityEngine;
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;
    using Eltato.Shared;
    using Eltato.BattleSystem;
    using Eltato.Projectiles;

    namespace Eltato.NodeCanvas.Projectiles {

        /// <summary>
        /// Sets the name this node is listed under, which differs from the class name.
        /// </summary>
        [Name("Shoot Projectile Velocity", 0)]

        [Category("Eltato/Projectiles")]
        [Description("Shoot a projectile using Vector2 as its speed.")]

        public class ShootProjectileVector2 : ActionTask<Projectile> {

            public BBParameter<Vector2> velocity;

            /// <summary>
            /// Damage is not marked required here, unlike the other shooting nodes.
            /// </summary>
            public BBParameter<DamageData> damage;

            protected override string info {
                get {
                    return $"Shoot {agentInfo}, Velocity = {velocity}" ;
                }
            }
 
            protected override void OnExecute() {
                // The agent is the Projectile that the task resolves, so no separate projectile
                // parameter is read.
                agent.Shoot(new Damage(damage.value), velocity.value);
                EndAction(true);
            }

        }

    }
