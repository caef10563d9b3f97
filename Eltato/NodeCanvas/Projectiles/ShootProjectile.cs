    /*
     * A NodeCanvas action that fires a projectile with a scalar velocity. It wraps the configured
     * damage data in a new Damage and ends successfully.
     */
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;
    using Eltato.BattleSystem;

    namespace Eltato.NodeCanvas.Projectiles {

        [Category("Eltato/Projectiles")]
        [Description("Shoot the projectile")]

        public class ShootProjectile : ActionTask {

            [Header("In")]
            [RequiredField]
            public BBParameter<Eltato.Projectiles.Projectile> projectile;

            [Header("Config")]
            [RequiredField]
            public BBParameter<DamageData> damage;

            /// <summary>
            /// Velocity is not required, so an unset value is passed to Shoot as it stands.
            /// </summary>
            public BBParameter<float> velocity;

            protected override string info {
                get {
                    if (!projectile.isDefined)
                        return name;

                    return $"Shoot {projectile}";
                }
            }
 
            protected override void OnExecute() {
                // A new Damage is built from the data on each execution, so each shot gets its own
                // instance.
                projectile.value.Shoot(new Damage(damage.value), velocity.value);
                EndAction(true);
            }

        }
    }
