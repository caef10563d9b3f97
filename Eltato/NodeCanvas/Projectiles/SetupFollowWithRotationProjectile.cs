    /*
     * A NodeCanvas action that initializes a following projectile that rotates. It reads the
     * target, damage, two speeds and three flip or rotate flags from the blackboard, passes them
     * to Init in one call, and ends successfully.
     */
    using UnityEngine;
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;
    using Eltato.BattleSystem;

    namespace Eltato.NodeCanvas.Projectiles {

        [Category("Eltato/Projectiles")]
        [Description("Setup a following projectile that rotates.")]
        public class SetupFollowWithRotationProjectile : ActionTask {

            [RequiredField]
            public BBParameter<Eltato.Projectiles.FollowWithRotationProjectile> projectile;

            [RequiredField]
            public BBParameter<Transform> target;

            [RequiredField]
            public BBParameter<DamageData> damage;

            /// <summary>
            /// Only the projectile, target and damage are required; unset speeds and flags are
            /// passed with the values they hold.
            /// </summary>
            public BBParameter<float> speed;

            public BBParameter<float> rotationSpeed;

            public BBParameter<bool> flipDirection;

            public BBParameter<bool> flipRotation;

            public BBParameter<bool> rotateTransform;

            protected override void OnExecute() {

                // Init takes damage after the two speeds, so the argument order differs from the
                // field order; keep them matched when editing.
                projectile.value.Init(target.value, speed.value, rotationSpeed.value, damage.value,
                    flipDirection.value, flipRotation.value, rotateTransform.value);

                EndAction(true);

            }
        }
    }
