    /*
     * A NodeCanvas action that gives a lifetime projectile its duration and damage data and
     * succeeds at once.
     */
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;
    using Eltato.BattleSystem;
    using Eltato.Projectiles;

    namespace Eltato.NodeCanvas.Projectiles {

        [Category("Eltato/Projectiles")]
        [Description("Set the lifetime and damage")]

        public class SetupLifetimeProjectile : ActionTask {

            [Header("In")]
            [RequiredField]
            public BBParameter<LifetimeProjectile> projectile;

            [RequiredField]
            public BBParameter<DamageData> damage;

            /// <summary>
            /// Not required, so an unset duration is passed with whatever value the parameter
            /// holds.
            /// </summary>
            public BBParameter<float> duration;

            protected override string info {
                get {
                    // If the projectile parameter is not defined, the label falls back to the
                    // node's name.
                    if (!projectile.isDefined)
                        return name;

                    return $"Setup Lifetime Projectile {projectile}";
                }
            }
 
            protected override void OnExecute() {
                // SetupLifetimeProjectile takes the duration first and the damage second, which is
                // the reverse of the field order.
                projectile.value.SetupLifetimeProjectile(duration.value, damage.value);
                EndAction(true);
            }

        }
    }
