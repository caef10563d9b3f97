    /*
     * A NodeCanvas action that rotates a projectile around its z axis by a random angle inside a
     * cone, then shoots it with a scalar velocity and new Damage from the configured data. The
     * spread is centred on the projectile's current rotation, and the node ends successfully at
     * once.
     */
    using UnityEngine;
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;
    using Eltato.BattleSystem;

    namespace Eltato.NodeCanvas.Projectiles {

        [Category("Eltato/Projectiles")]
        [Description("Shoot the projectile at random angle")]

        public class ShootRangeDirection : ActionTask<Transform> {

            [UnityEngine.Header("Prefab")]
            [RequiredField]
            public BBParameter<Eltato.Projectiles.Projectile> projectile;

            [UnityEngine.Header("Config")]
            [RequiredField]
            public BBParameter<DamageData> damage;

            public BBParameter<float> openingAngle;

            public BBParameter<float> velocity;

            protected override string info {
                get {
                    // Unity's implicit bool conversion on the projectile value decides whether the
                    // label names the parameter or shows the plain name.
                    if (!projectile.value)
                        return name;

                    return $"Shoot {projectile} Range Direction";
                }
            }
 
            protected override void OnExecute() {
                // The cone is split evenly on both sides: an opening angle of 60 gives a
                // semi-angle of 30 and an offset drawn from -30 to 30 degrees.
                float semiAngle = openingAngle.value * 0.5f;
                float oppositeAngle = Random.Range(-semiAngle, semiAngle);
                // The rotation is added to the existing one rather than replacing it, so shooting
                // the same instance again adds to the earlier offset.
                projectile.value.transform.Rotate(0f, 0f, oppositeAngle);

                // The rotation is applied before Shoot is called.
                projectile.value.Shoot(new Damage(damage.value), velocity.value);
                EndAction(true);
            }

        }
    }
