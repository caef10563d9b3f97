/*
 * One playing of a sound, as PlaySound hands it back.
 */
using FMOD.Studio;

namespace Eltato.Audio
{
    /// <summary>
    /// Holds one started audio event so callers can poll whether it has stopped playing, or cut it
    /// off without letting it fade out.
    /// </summary>
    public class SoundInstance
    {
        private readonly EventInstance instance;

        public SoundInstance(EventInstance instance)
        {
            this.instance = instance;
        }

        public bool SoundFinished()
        {
            instance.getPlaybackState(out PLAYBACK_STATE state);
            // A sound still fading out after a stop is STOPPING, so it does not count as finished
            // yet.
            return state == PLAYBACK_STATE.STOPPED;
        }

        public void StopImmediate() => instance.stop(STOP_MODE.IMMEDIATE);
    }
}
