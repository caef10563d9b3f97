/*
 * Pauses and resumes the game's sound effects (the pause menu does it when the game pauses).
 */
using FMODUnity;

namespace Eltato.Audio
{
    public static class AudioController
    {
        private const string SoundsBus = "bus:/SFX";

        public static void PauseSounds(bool pause)
        {
            RuntimeManager.GetBus(SoundsBus).setPaused(pause);
        }
    }
}
