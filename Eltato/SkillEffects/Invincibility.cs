/*
 * Runs the caller's set-invincible action on Start and its restore-default action on End. Both
 * actions come from Prepare, which must run first, and Update never finishes the effect on its
 * own.
 */
using System;
using Eltato.Data;

namespace Eltato.SkillEffects
{
    public class Invincibility : EquipmentEffect
    {
        private Action playerInvincibleFunction;
        private Action playerDefaultFunction;
        
        public void Prepare(Action setInvincible, Action setDefault)
        {
            playerInvincibleFunction = setInvincible;
            playerDefaultFunction = setDefault;
        }

        public override void Start()
        {
            playerInvincibleFunction.Invoke();
        }

        public override bool Update()
        {
            return false;
        }

        public override void End()
        {
            playerDefaultFunction.Invoke();
        }
    }
}
