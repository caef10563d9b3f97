/*
 * Holds the player in a spider web. Entry stops all motion and gravity and shows the web. The
 * player escapes by alternating left and right, or is freed when a timer of SpiderStunMaxDuration
 * runs out. Either way, EndState goes to IdlePS on the ground or FallingPS in the air, and exit
 * ends the injury stun and bursts the cocoon.
 */
using Eltato.Shared;
using UnityEngine;

namespace Eltato.Player.States
{
    public class SpiderStunPS : PlayerState
    {
        private readonly Timer stunTimer = new Timer();
        private int escapeMoves;
        private float previousMoveDirection;

        public override void EnterState()
        {
            escapeMoves = 0;
            previousMoveDirection = 0;
            
            Animator.SpiderStun();
            VFX.EnableSpiderWeb(true);
            Physics.SetVelocity(Vector2.zero);
            Physics.FullFriction();
            Physics.SetGravityScale(0);
        }

        public override void UpdateState()
        {
            // Only full presses to 1 or -1 count, and only when they differ from the last counted
            // press. Right, left, right gives three moves, while releasing to 0 and pressing right
            // again adds nothing.
            if ((Input.Direction.x == 1 || Input.Direction.x == -1) && Input.Direction.x != previousMoveDirection)
            {
                escapeMoves++;
                previousMoveDirection = Input.Direction.x;
                Animator.SpiderStunShake();
            }
        }

        public override void EnterConditions()
        {
            stunTimer.Set(PhysicsSettings.SpiderStunMaxDuration);
            stunTimer.OnCompleted += EndState;
        }

        public override void ExitConditions()
        {
            stunTimer.OnCompleted -= EndState;
        }

        public override void CheckConditions()
        {
            stunTimer.FixedTick();
            // Checked after the timer tick in the same fixed update, against
            // MovesToEscapeSpiderStun.
            if (escapeMoves >= PhysicsSettings.MovesToEscapeSpiderStun)
            {
                EndState();
            }
        }

        private void EndState()
        {
            SFX.LeavingSpiderStun();
            // Gravity is still zero at this point, so the next state decides whether the player
            // falls.
            if (Physics.CheckGround())
            {
                SwitchState<IdlePS>();
            }
            else
            {
                SwitchState<FallingPS>();
            }
        }
        
        public override void ExitState()
        {
            Controller.InjuryStunEnd();
            VFX.EnableSpiderWeb(false);
            VFX.SpiderCocoonExplode();
        }
    }
}
