// Stand-in for Unity's UnityEngine API, written for this project: a particle system holds its main
// module values and whether it plays; no particles are simulated.
namespace UnityEngine
{
    public class Gradient { }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    public class ParticleSystem : Component
    {
        private readonly MainModuleData mainData = new MainModuleData();

        public bool isPlaying { get; private set; }
        public MainModule main => new MainModule(mainData);

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) => isPlaying = false;

        [System.Serializable]
        internal class MainModuleData
        {
            public float duration = 5f;
            public MinMaxGradient startColor;
        }

        /// <summary>A view on the system's values, as Unity's module struct is.</summary>
        public struct MainModule
        {
            private readonly MainModuleData data;

            internal MainModule(MainModuleData data) => this.data = data;

            public float duration { get => data.duration; set => data.duration = value; }
            public MinMaxGradient startColor { get => data.startColor; set => data.startColor = value; }
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Gradient gradient) => this.gradient = gradient;

            public Gradient gradient { get; }
        }
    }
}
