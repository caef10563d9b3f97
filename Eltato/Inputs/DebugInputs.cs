/*
 * The debug keys: god mode and level up.
 */
using System;

namespace Eltato.Inputs
{
    public class DebugInputs : InputHandler
    {
        public event Action OnGodModeDown;
        public event Action OnLevelUpDown;

        public DebugInputs(bool active) : base(active)
        {
            // ListenPressed ignores releases, so each key raises its event once per press, and
            // only while this group is active and not disposed.
            ListenPressed("Debug/GodMode", () => OnGodModeDown?.Invoke());
            ListenPressed("Debug/LevelUp", () => OnLevelUpDown?.Invoke());
        }
    }
}
