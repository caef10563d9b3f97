/*
 * The player's inputs: a press event for each action (and the release of the secondary skill),
 * and the held state of the direction, jump and both skills.
 */
using System;
using Eltato.Player.References;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Eltato.Inputs
{
    public class PlayerInputs : InputHandler
    {
        private readonly InputAction move;
        private readonly InputAction jump;
        private readonly InputAction primarySkill;
        private readonly InputAction secondarySkill;

        public event Action OnJumpDown;
        public event Action OnDashDown;
        public event Action OnRopeDown;
        public event Action OnPrimarySkillDown;
        public event Action OnSecondarySkillDown;
        public event Action OnSecondarySkillUp;
        public event Action OnSubWeaponDown;
        public event Action OnSwitchBuildDown;
        public event Action OnPrimaryPotionDown;
        public event Action OnSecondaryPotionDown;

        /// <summary>The gameplay option: up plus the primary skill throws the sub-weapon. On by default, as in the options.</summary>
        public static bool SubWeaponCombo { get; set; } = true;

        public PlayerInputs(bool active) : base(active)
        {
            move = InputSystem.FindAction("Player/Move");
            jump = ListenPressed("Player/Jump", () => OnJumpDown?.Invoke());
            ListenPressed("Player/Dash", () => OnDashDown?.Invoke());
            ListenPressed("Player/Rope", () => OnRopeDown?.Invoke());
            primarySkill = ListenPressed("Player/PrimarySkill", () => OnPrimarySkillDown?.Invoke());
            secondarySkill = Listen("Player/SecondarySkill", action =>
            {
                if (action.IsPressed()) OnSecondarySkillDown?.Invoke();
                else OnSecondarySkillUp?.Invoke();
            });
            ListenPressed("Player/SubWeapon", () => OnSubWeaponDown?.Invoke());
            ListenPressed("Player/SwitchBuild", () => OnSwitchBuildDown?.Invoke());
            ListenPressed("Player/PrimaryPotion", () => OnPrimaryPotionDown?.Invoke());
            ListenPressed("Player/SecondaryPotion", () => OnSecondaryPotionDown?.Invoke());
        }

        /// <summary>Quiet while the player's input is blocked.</summary>
        protected override bool Listening => base.Listening && PlayerReference.InputActive;

        /// <summary>The held direction, each axis from -1 to 1.</summary>
        public Vector2 Direction => ValueOf(move);
        public bool DirectionalPressed => Direction != Vector2.zero;
        public bool HorizontalDirectionPressed => Direction.x != 0;
        public bool UpDirectionPressed => Direction.y > 0;
        public bool DownDirectionPressed => Direction.y < 0;
        public bool JumpPressed => IsPressed(jump);
        public bool PrimarySkillPressed => IsPressed(primarySkill);
        public bool SecondarySkillPressed => IsPressed(secondarySkill);
    }
}
