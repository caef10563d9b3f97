/*
 * Sets the audio project's global parameters, which every playing sound reads.
 */
using FMODUnity;

namespace Eltato.Audio
{
    public static class AudioManager
    {
        /// <summary>With ignoreSeekSpeed the value applies at once; otherwise the parameter moves to it at its own speed.</summary>
        public static void SetGlobalParameter(GlobalFMODParameter parameter, float value, bool ignoreSeekSpeed)
        {
            RuntimeManager.StudioSystem.setParameterByName(parameter.ToString(), value, ignoreSeekSpeed);
        }
    }
}
