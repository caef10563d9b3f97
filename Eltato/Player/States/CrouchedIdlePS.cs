/*
 * Crouched rest pose: it picks the crouch-in or the stay animation depending on the previous
 * state, and turns to face the horizontal input on each update.
 */
using UnityEngine;
using Eltato.Shared;
using Eltato.Player.States;


namespace Eltato.Player.States
{
    public class CrouchedIdlePS : CrouchedSPS
    {
        public override void EnterState()
        {
            base.EnterState();

            // Moving between crouched states keeps the pose, so only a real crouch-down plays
            // CrouchStart.
            if (LastStateIs<CrouchedSPS>())
                Animator.CrouchStay();
            else Animator.CrouchStart();
        }

        public override void UpdateState()
        {
            base.UpdateState();
            Physics.UpdateFlip(Input.Direction.x);
        }
    }
}
