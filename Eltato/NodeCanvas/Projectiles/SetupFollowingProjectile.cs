    /*
     * A NodeCanvas action that sets up a following projectile with a target, damage, speed and
     * duration. Before it calls SetupFollowTarget, it turns a duration of zero or less into an
     * unlimited one, then ends successfully.
     */
    using UnityEngine;
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;
    using Eltato.BattleSystem;

    namespace Eltato.NodeCanvas.Projectiles {

        [Category("Eltato/Projectiles")]
        [Description("Setup a following projectile")]
        public class SetupFollowingProjectile : ActionTask {

            [RequiredField]
            public BBParameter<Eltato.Projectiles.FollowingProjectile> followTarget;

            [RequiredField]
            public BBParameter<Transform> target;

            [RequiredField]
            public BBParameter<DamageData> damage;

            public BBParameter<float> speed;

            public BBParameter<float> duration;

            protected override void OnExecute() {

                // The local variable shadows the field, which is why the field is reached through
                // this.
                float duration = this.duration.value;
                // A duration of zero or less means no time limit: 0 or -1 becomes positive
                // infinity, while 3 is passed as 3.
                if (duration <= 0f)
                    duration = float.PositiveInfinity;

                followTarget.value.SetupFollowTarget(target.value, damage.value, speed.value, duration);

                EndAction(true);
            }

        }

    }
