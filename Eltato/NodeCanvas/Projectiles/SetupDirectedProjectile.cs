    /*
     * A NodeCanvas action that passes a target transform, damage data, a maximum rotation angle
     * and a start-looking flag to a directed projectile's Setup, then ends successfully.
     */
    using UnityEngine;
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;
    using Eltato.BattleSystem;

    namespace Eltato.NodeCanvas.Projectiles {

        [Category("Eltato/Projectiles")]
        [Description("Setup a directed projectile")]
        public class SetupDirectedProjectile : ActionTask {

            [ParadoxNotion.Design.Header("Target")]
            [RequiredField]
            public BBParameter<Eltato.Projectiles.DirectedProjectile> projectile;

            [RequiredField]   
            public BBParameter<Transform> target;

            [RequiredField]
            public BBParameter<DamageData> damage;

            /// <summary>
            /// This parameter and the flag below are not marked required, so whatever value they
            /// hold is passed to Setup.
            /// </summary>
            public BBParameter<float> maxAngleRotation;

            public BBParameter<bool> startLooking;

            protected override void OnExecute() {

                // Values are read once here, so later blackboard changes do not reach the
                // projectile through this node.
                projectile.value.Setup(target.value, damage.value, maxAngleRotation.value, startLooking.value);

                EndAction(true);

            }
        }
    }
