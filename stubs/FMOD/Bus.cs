// Stand-in for the FMOD audio engine's Studio API, written for this project: a mixer bus that
// keeps whether it is paused and its volume.
namespace FMOD.Studio
{
    public class Bus
    {
        private bool paused;
        private float volume = 1f;

        public void setPaused(bool paused) => this.paused = paused;

        public void getPaused(out bool paused) => paused = this.paused;

        public void setVolume(float volume) => this.volume = volume;

        public void getVolume(out float volume) => volume = this.volume;
    }
}
