/*
 * The camera's input: looking down, true on press and false on release.
 */
using System;

namespace Eltato.Inputs
{
    public class CameraInputs : InputHandler
    {
        public event Action<bool> OnMoveCamera;

        public CameraInputs(bool active) : base(active)
        {
            Listen("Player/LookDown", action => OnMoveCamera?.Invoke(action.IsPressed()));
        }
    }
}
