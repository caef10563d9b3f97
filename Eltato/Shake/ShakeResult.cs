using Cinemachine;

namespace Eltato.Shake
{
    /// <summary>
    /// One frame's camera shake: the noise profile and the weight it plays at. The empty result
    /// (no profile, weight 0) is no shake.
    /// </summary>
    public class ShakeResult
    {
        public NoiseSettings NoiseSettings { get; }
        public float Weight { get; }

        public ShakeResult()
        {
        }

        public ShakeResult(NoiseSettings noiseSettings, float weight)
        {
            NoiseSettings = noiseSettings;
            Weight = weight;
        }
    }
}
