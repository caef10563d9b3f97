using System.Collections.Generic;
using Eltato.Inputs;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Eltato.Tests
{
    public class InputsTests : EngineTest
    {
        [Fact]
        public void PressedSubmitReachesTheMenuOnlyWhileItsInputsAreActive()
        {
            var heard = new List<string>();
            var inputs = new UIInputs(active: false);
            inputs.OnSubmitPressed += () => heard.Add("pressed");
            inputs.OnSubmitReleased += () => heard.Add("released");

            UIScene.Tap("UI/Submit");
            inputs.SetActive();
            UIScene.Tap("UI/Submit");
            inputs.SetActive(false);
            UIScene.Tap("UI/Submit");
            inputs.SetActive();
            inputs.Dispose();
            inputs.SetActive();
            UIScene.Tap("UI/Submit");

            Assert.Equal(new[] { "pressed", "released" }, heard);
        }

        [Fact]
        public void NavigationRaisesNonZeroDirectionsAndOneActionAFrameIsAfterTheLast()
        {
            var moves = new List<Vector2>();
            var inputs = new UIInputs(true);
            inputs.OnMove += moves.Add;
            InputAction navigate = InputSystem.FindAction("UI/Navigate");

            Assert.True(inputs.AfterActionFrame);
            navigate.Set(Vector2.right);
            Assert.False(inputs.AfterActionFrame);
            navigate.Set(Vector2.zero);
            EngineLoop.Step(0.02f);
            Assert.True(inputs.AfterActionFrame);
            inputs.Dispose();

            Assert.Equal(new[] { Vector2.right }, moves);
        }

        [Fact]
        public void PlayerHeldInputsReadNothingWhileInactive()
        {
            var player = new PlayerInputs(true);
            InputSystem.FindAction("Player/Move").Set(new Vector2(-1, -1));
            InputSystem.FindAction("Player/SecondarySkill").Press(Gamepad.current);

            Assert.True(player.HorizontalDirectionPressed && player.DownDirectionPressed && !player.UpDirectionPressed);
            Assert.True(player.SecondarySkillPressed);
            Assert.Equal(DeviceController.Gamepad, InputManager.CurrentDevice);
            player.SetActive(false);
            Assert.False(player.DirectionalPressed || player.SecondarySkillPressed);

            InputSystem.FindAction("Player/Move").Set(Vector2.zero);
            InputSystem.FindAction("Player/SecondarySkill").Release();
            Assert.Equal(DeviceController.Keyboard, InputManager.CurrentDevice);
            player.Dispose();
        }
    }
}
