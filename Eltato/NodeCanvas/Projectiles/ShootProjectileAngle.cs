    /*
     * A NodeCanvas action that fires a projectile in a given direction. It has MathUtils turn the
     * angle and the speed into one velocity vector and passes that vector to ShootExplicitVelocity
     * with new Damage built from the configured data, then ends successfully.
     */
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;
    using Eltato.BattleSystem;
    using Eltato.Shared.Utils;

    namespace Eltato.NodeCanvas.Projectiles {

        [Category("Eltato/Projectiles")]
        [Description("Shoot a projectile at the defined angle")]

        public class ShootProjectileAngle : ActionTask {

            [Header("In")]
            [RequiredField]
            public BBParameter<Eltato.Projectiles.Projectile> projectile;

            [Header("Config")]
            [RequiredField]
            public BBParameter<DamageData> damage;

            public BBParameter<float> velocity;

            /// <summary>
            /// Angle is not required, so an unset value is used as it stands.
            /// </summary>
            public BBParameter<float> angle;

            protected override string info {
                get {
                    if (!projectile.isDefined)
                        return name;

                    return $"Shoot Angle {projectile}";
                }
            }
 
            protected override void OnExecute() {
                // AngleToDirection receives the angle first and the velocity value second, and the
                // result is used as the whole velocity.
                var v = MathUtils.AngleToDirection(angle.value, velocity.value);
                // Unlike Shoot, this call takes the computed vector instead of a scalar speed.
                projectile.value.ShootExplicitVelocity(new Damage(damage.value), v);

                EndAction(true);
            }

        }
    }
