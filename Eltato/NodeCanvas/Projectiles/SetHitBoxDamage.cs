    /*
     * A NodeCanvas action that hands the configured damage data to a blackboard hit box through
     * SetDamage and succeeds at once.
     */
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;
    using Eltato.BattleSystem;

    namespace Eltato.NodeCanvas.Projectiles {

        [Category("Eltato/Battle")]
        [Description("Set the damage")]
        public class SetHitBoxDamage : ActionTask {

            [Header("In")]
            [RequiredField]
            public BBParameter<HitBox> hitBox;

            [Header("Config")]
            public BBParameter<DamageData> damage;

            protected override string info {
                get {
                    // This label has no fallback for an unbound hit box, so it always prints both
                    // parameters.
                    return $"{hitBox} Damage = {damage}";
                }
            }

            protected override void OnExecute() {
                // The second argument to SetDamage is passed as false on every execution.
                hitBox.value.SetDamage(damage.value, false);
                EndAction(true);
            }

        }

    }
