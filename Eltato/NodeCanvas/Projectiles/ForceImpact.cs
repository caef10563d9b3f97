    /*
     * A NodeCanvas action that calls Impact on the projectile held in a blackboard parameter and
     * then ends successfully in the same execution.
     */
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;

    namespace Eltato.NodeCanvas.Projectiles {
        [Category("Eltato/Projectiles")]
        [Description("Call the method ForceImpact of the current projectile")]
        public class ForceImpact : ActionTask {

            [RequiredField]
            public BBParameter<Eltato.Projectiles.Projectile> projectile;

            protected override string info {
                get {
                    // When no projectile is bound, the node shows its plain name instead of a
                    // label that names the parameter.
                    if (projectile.isNoneOrNull)
                        return name;

                    return $"Force Impact {projectile}";
                }
            }
 
            protected override void OnExecute() {
                projectile.value.Impact();
                EndAction(true);
            }

        }
    }
