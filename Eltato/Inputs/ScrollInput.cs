/*
 * The scroll input of a long text: every change of the vertical scroll axis, zero when let go.
 */
using System;

namespace Eltato.Inputs
{
    public class ScrollInput : InputHandler
    {
        public event Action<float> onMove;

        public ScrollInput(bool active) : base(active)
        {
            Listen("UI/Scroll", action => onMove?.Invoke(action.value.y));
        }
    }
}
