/*
 * Runs a melee attack in the air. Entry blocks other air actions, plays the light or heavy
 * animation and loads frame thresholds for the current weapon class. Each update then handles
 * gravity at the apex, landing, jump release, air steering and the hitbox phases. Dash, jump and
 * secondary presses are only buffered with a timeout, and CheckConditions spends them once the
 * animation passes the matching frame threshold. Landing while falling hands the attack to
 * StandMeleeAttackPS without resetting the hitbox.
 */
using Eltato.Data;
using UnityEngine;

namespace Eltato.Player.States
{
    public class AirMeleeAttackPS : AirSPS
    {
        /// <summary>
        /// Frame thresholds of the current attack, compared through Animator.PassedFrames to open
        /// the hitbox, movement, dash and secondary windows.
        /// </summary>
        private BasicActionsWindow actionWindow;
        private int attackMinFrames;
        /// <summary>
        /// Set once a landing has been handled during the attack, which later lets directional
        /// input cancel into ground states.
        /// </summary>
        private bool isGrounded;
        /// <summary>
        /// Set once vertical velocity reaches zero; the landing checks require it, so the take-off
        /// frames don't count as touching ground.
        /// </summary>
        private bool isFalling;
        
        public override bool CombatState => true;

        private HitBoxState HitBoxActive => Arsenal.HitBoxState;

        public override void EnterState()
        {
            Blackboard.AirActionEnabled = false;
            isGrounded = false;            
            isFalling = false;
            SFX.AttackVoice();
            SFX.MeleeSFX(Arsenal.CurrentClass, 0);
            PlayAnimation();
            SetAttackWindow();
            Arsenal.SetWeaponPivot(this);
        }
        
        private void PlayAnimation()
        {
            if (Arsenal.CurrentClass == WeaponClass.HeavyMelee)
            {
                Animator.AirHeavyAttack();
            }
            else
            {
                Animator.AirLightAttack();
            }
        }
        
        private void SetAttackWindow()
        {
            AttackWindow window = Arsenal.GetWindowFromWeaponClass();
            SetActionWindow(window.FirstAttackActionsWindow, window.FramesToOpenSecondAttack);
        }

        private void SetActionWindow(BasicActionsWindow window, int openAttackFrames = int.MaxValue)
        {
            actionWindow = window;
            attackMinFrames = openAttackFrames;
        }

        public override void UpdateState()
        {
            CheckFalling();
            if (!isGrounded)
            {
                HandleTouchingGround();
            }

            if (!Input.JumpPressed)
            {
                HandleJumpRelease();
            }

            HandleAirMovement();

            // The hitbox steps from Ready to Attacking to WaitingNewState as the animation passes
            // FramesWithHitBox.x and then .y. With (3, 7) it is live from frame 3 until frame 7
            // and is not re-armed during this attack.
            if(HitBoxActive == HitBoxState.Ready)
            {
                if(Animator.PassedFrames(actionWindow.FramesWithHitBox.x))
                {
                    Arsenal.SetActiveHitBox(HitBoxState.Attacking);
                }
            }
            else if(HitBoxActive == HitBoxState.Attacking)
            {
                if(Animator.PassedFrames(actionWindow.FramesWithHitBox.y))
                {
                    Arsenal.SetActiveHitBox(HitBoxState.WaitingNewState);
                }
            }
        }

        public override void ExitState()
        {
            Blackboard.AirActionEnabled = true;
            // StandMeleeAttackPS continues the same swing after landing, so the hitbox phase is
            // kept; any other next state gets a fresh Ready hitbox.
            if(!NextStateIs<StandMeleeAttackPS>())
            {
                Arsenal.SetActiveHitBox(HitBoxState.Ready);
            }
        }

        private void CheckFalling()
        {
            // Switches to air gravity once per attack, at the apex of the arc.
            if (!isFalling && Physics.Velocity.y <= 0)
            {
                Physics.SetGravityScale(PhysicsSettings.AirGravity);
                isFalling = true;
            }
        }

        private void HandleTouchingGround()
        {
            // Runs only while the requested attack animation is still playing; the isFalling test
            // keeps the take-off from reading as a landing.
            if (Animator.State == AnimatorState.PlayingRequest)
            {
                if (Physics.CheckAirToGround() && isFalling)
                {
                    // Blends the animation toward its ground pose and stops sliding; isGrounded
                    // keeps this from running twice.
                    Animator.SetAirGroundBlend(1.0f);
                    Physics.FullFriction();
                    isGrounded = true;
                }
            }
        }

        private void HandleJumpRelease()
        {
            /* Resets gravity from possible jump to air dash */
            Physics.SetGravityScale(PhysicsSettings.AirGravity);
            // After these steps BiggerFallingVelocity holds the current vertical velocity when it
            // is negative and 0 otherwise: vy -4 gives -4, and vy 2 gives 0.
            Blackboard.BiggerFallingVelocity = 0;
            float currentVelocity = Physics.Velocity.y;
            if (currentVelocity < Blackboard.BiggerFallingVelocity)
            {
                Blackboard.BiggerFallingVelocity = currentVelocity;
            }
        }

        private void HandleAirMovement()
        {
            /* Air Movement */
            float direction = Input.Direction.x;
            // Horizontal speed is replaced each update from input, while vertical speed is kept
            // and only clamped.
            Vector2 velocity = new Vector2(direction * PhysicsSettings.AirMoveVelocity, Physics.Velocity.y);
            
            float maxAirFall = -PhysicsSettings.MaxFallingVelocity;
            // With MaxFallingVelocity 12, a vy of -15 is clamped to -12; rising speed is not
            // limited here.
            if (velocity.y < maxAirFall)
            {
                velocity.y = maxAirFall;
            }

            if (Blackboard.AirBoost > 0)
            {
                // The remaining boost adds to the steering direction and decays by AirBoostDamp
                // per second. With a damp of 10 and a 0.02 s fixed step it drops by 0.2 per call,
                // and it stops applying once it is no longer positive.
                velocity.x += Blackboard.AirBoost * direction;
                Blackboard.AirBoost -= PhysicsSettings.AirBoostDamp * Time.fixedDeltaTime;
            }

            Physics.SetVelocity(velocity);
        }
        public override void EnterConditions()
        {
            Input.OnDashDown += CheckDash;
            Input.OnJumpDown += CheckJump;
            Input.OnSecondarySkillDown += CheckSecondary;
        }

        public override void ExitConditions()
        {
            Input.OnDashDown -= CheckDash;
            Input.OnJumpDown -= CheckJump;
            Input.OnSecondarySkillDown -= CheckSecondary;
        }

        private void CheckDash()
        {
            // A press during the attack only records a timed key; nothing acts on it until
            // CheckConditions finds the key still present inside an open window.
            FacilitatorBuffer.SendToBuffer(Blackboard.TimeToRememberDashDuringAttack, ActionWindowSettings.TimeToRememberActionDuringAttack);
        }

        private void CheckJump()
        {
            FacilitatorBuffer.SendToBuffer(Blackboard.TimeToRememberJumpDuringAttack, ActionWindowSettings.TimeToRememberActionDuringAttack);
        }

        private void CheckSecondary()
        {
            // Secondary presses are remembered only for ranged and light melee weapons; other
            // classes drop them here, though a held secondary can still raise the shield in
            // CheckConditions.
            if (Arsenal.CurrentClass == WeaponClass.Range)
            {
                FacilitatorBuffer.SendToBuffer(Blackboard.TimeToRememberRangedSpell, ActionWindowSettings.TimeToRememberSecondarySkill);
            }
            else if (Arsenal.CurrentClass == WeaponClass.LightMelee)
            {
                FacilitatorBuffer.SendToBuffer(Blackboard.TimeToRememberDeflect, ActionWindowSettings.TimeToRememberSecondarySkill);
            }
        }

        public override void CheckConditions()
        {
            // The order sets priority: landing while falling, then the animation ending, then
            // buffered jump, dash, ground movement and secondary. Each branch returns once it
            // acts.
            if (Physics.CheckAirToGround() && isFalling)
            {
                SwitchState<StandMeleeAttackPS>();
            }
            else if (Animator.State == AnimatorState.Standard)
            {
                SwitchState<FallingPS>();
            }
            else
            {
                /* Action according to active window */
                bool closeToEndAttack = Animator.PassedFrames(actionWindow.FramesToOpenMovement);

                bool closeToEndAndJump = Blackboard.SecondJump && Status.DoubleJumpAvailable;
                // A jump needs the movement window open, a second jump with double jump available,
                // and a buffered jump press.
                if (closeToEndAttack && closeToEndAndJump && FacilitatorBuffer.HasKey(Blackboard.TimeToRememberJumpDuringAttack))
                {
                    SwitchState<JumpPS>();
                    FacilitatorBuffer.RemoveKey(Blackboard.TimeToRememberJumpDuringAttack);
                    return;
                }

                bool closeToEndAndDash = Animator.PassedFrames(actionWindow.FramesToOpenDash);
                bool hasDashAvailable = Blackboard.CanAirDash && Status.AirDashAvailable;
                if (closeToEndAndDash && hasDashAvailable)
                {
                    // The buffered dash is spent even when no horizontal direction is held, so a
                    // dash pressed without a direction is dropped rather than kept for later.
                    if (FacilitatorBuffer.HasKey(Blackboard.TimeToRememberDashDuringAttack))
                    {
                        FacilitatorBuffer.RemoveKey(Blackboard.TimeToRememberDashDuringAttack);
                        if (Input.HorizontalDirectionPressed)
                        {
                            float direction = Input.Direction.x;
                            Physics.UpdateFlip(direction);
                            SwitchState<AirDashPS>();
                            return;
                        }
                    }
                }

                // Directional input cancels into ground states only after a landing has been
                // handled; down chooses crouch, and any other direction chooses run.
                if (Animator.PassedFrames(actionWindow.FramesToOpenMovement) && isGrounded)
                {
                    if (Input.DirectionalPressed)
                    {
                        if (Input.DownDirectionPressed)
                        {
                            SwitchState<CrouchedIdlePS>();
                        }
                        else
                        {
                            SwitchState<RunPS>();
                        }
                        return;
                    }
                }

                if (Animator.PassedFrames(actionWindow.FramesToOpenSecondarySkill))
                {
                    /* Secondary */
                    if (Arsenal.CanUseShield && Input.SecondarySkillPressed && Arsenal.TryAirSecondary())
                    {
                        return;
                    }
                    else if (FacilitatorBuffer.HasKey(Blackboard.TimeToRememberDeflect))
                    {
                        FacilitatorBuffer.RemoveKey(Blackboard.TimeToRememberDeflect);
                        if (Arsenal.TryAirSecondary())
                        {
                            return;
                        }
                    }

                    if (FacilitatorBuffer.HasKey(Blackboard.TimeToRememberRangedSpell))
                    {
                        FacilitatorBuffer.RemoveKey(Blackboard.TimeToRememberRangedSpell);
                        Arsenal.TryAirSecondary();
                    }
                }
            }
        }
    }
}
