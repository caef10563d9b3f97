// Stand-in for the FMOD audio engine's Studio API, written for this project: an instance of an
// audio event, playing from start() until stop().
using UnityEngine;

namespace FMOD.Studio
{
    public enum PLAYBACK_STATE
    {
        PLAYING,
        STOPPED
    }

    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE
    }

    public class EventInstance
    {
        private PLAYBACK_STATE state = PLAYBACK_STATE.STOPPED;

        public EventInstance(string path)
        {
            Path = path;
        }

        public string Path { get; }

        /// <summary>The transform the sound follows, if attached to one.</summary>
        public Transform AttachedTo { get; set; }

        /// <summary>The position last set by set3DAttributes.</summary>
        public Vector3 Position { get; private set; }

        public void start() => state = PLAYBACK_STATE.PLAYING;

        public void stop(STOP_MODE mode) => state = PLAYBACK_STATE.STOPPED;

        public void getPlaybackState(out PLAYBACK_STATE state) => state = this.state;

        public void set3DAttributes(Vector3 position) => Position = position;
    }
}
