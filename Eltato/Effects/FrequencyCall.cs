/*
 * Calls the subclass's Spawn every spawnFrequency seconds of physics time; a value of zero or less
 * turns spawning off, and enabling restarts the timer.
 */
using UnityEngine;

namespace Eltato.Effects
{
    public abstract class FrequencyCall : MonoBehaviour
    {
        protected float spawnFrequency = -1;
        private float time;

        public abstract void Spawn();

        protected virtual void OnEnable()
        {
            time = 0;
        }

        protected virtual void FixedUpdate()
        {
            if (spawnFrequency <= 0) return;
            time += Time.fixedDeltaTime;
            if (time < spawnFrequency) return;
            // Resetting to zero drops any overshoot: with a 0.1 s interval and 0.03 s steps, the
            // timer reaches 0.12 before it fires, so calls come every 0.12 s.
            time = 0;
            Spawn();
        }
    }
}
