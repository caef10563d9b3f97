using System;
using UnityEngine;

namespace Eltato.Shared
{
    /// <summary>
    /// Counts fixed steps up to a set duration and raises OnCompleted once when it is reached.
    /// </summary>
    public class Timer
    {
        private float duration;

        public event Action OnCompleted;

        public bool IsCompleted { get; private set; }

        /// <summary>
        /// Time counted since the timer was set.
        /// </summary>
        public float Counter { get; private set; }

        public void Set(float duration)
        {
            this.duration = duration;
            Counter = 0f;
            IsCompleted = false;
        }

        /// <summary>
        /// Called once per fixed step; does nothing once completed.
        /// </summary>
        public void FixedTick()
        {
            if (IsCompleted)
                return;

            Counter += Time.fixedDeltaTime;

            // Float steps add up to just under their sum (5 × 0.02 < 0.1), so a counter within
            // rounding of the duration has reached it.
            if (Counter >= duration || Mathf.Approximately(Counter, duration))
            {
                IsCompleted = true;
                OnCompleted?.Invoke();
            }
        }
    }
}
