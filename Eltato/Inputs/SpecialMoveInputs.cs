/*
 * The inputs of a special move: every change of direction (release included, so a repeated
 * direction counts as a new one) and the primary skill press that ends the sequence.
 */
using System;
using UnityEngine;

namespace Eltato.Inputs
{
    public class SpecialMoveInputs : InputHandler
    {
        public event Action<Vector2> OnDirectional;
        public event Action OnPrimarySkillDown;

        public SpecialMoveInputs(bool active) : base(active)
        {
            Listen("Player/Move", action => OnDirectional?.Invoke(action.value));
            ListenPressed("Player/PrimarySkill", () => OnPrimarySkillDown?.Invoke());
        }
    }
}
