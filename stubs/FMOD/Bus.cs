// Stand-in for the FMOD audio engine's Studio API, written for this project: a mixer bus that
// keeps whether it is paused.
namespace FMOD.Studio
{
    public class Bus
    {
        private bool paused;

        public void setPaused(bool paused) => this.paused = paused;

        public void getPaused(out bool paused) => paused = this.paused;
    }
}
