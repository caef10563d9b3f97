using Cinemachine;
using Eltato.Paths;
using Eltato.Shake;
using Eltato.Timeline.FollowPath;
using Eltato.Timeline.InputWeight;
using Eltato.Timeline.Shake;
using UnityEngine;
using UnityEngine.Playables;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// Each track is built as Timeline builds it (its mixer with one input per clip), given weights
    /// and clip times, and its mixer processes a frame with the track's binding.
    /// </summary>
    public class TimelineTests : EngineTest
    {
        private static T Asset<T>() where T : ScriptableObject => ScriptableObject.CreateInstance<T>();

        private static void Frame<T>(Playable mixer, object binding) where T : PlayableBehaviour, new()
            => ((ScriptPlayable<T>)mixer).GetBehaviour().ProcessFrame(mixer, default, binding);

        [Fact]
        public void InputWeightWritesTheSumOfTheClipWeightsAndMinusOneOncePaused()
        {
            var track = Asset<InputWeightTrack>();
            track.CreateClip(Asset<InputWeightClip>(), 0, 5);
            track.CreateClip(Asset<InputWeightClip>(), 3, 5);
            var variable = Asset<FloatVariable>();
            var graph = PlayableGraph.Create();
            var mixer = track.CreatePlayable(graph, null);
            graph.Play();

            mixer.SetInputWeight(0, 0.3f);
            mixer.SetInputWeight(1, 0.7f);
            Frame<InputWeightBehaviour>(mixer, variable);
            Assert.Equal(1f, variable.Value, 5);

            graph.Stop();
            Assert.Equal(-1f, variable.Value);
        }

        [Fact]
        public void FollowPathSplitsTheClipOverTheCurvesInTheReferenceSpace()
        {
            var reference = new GameObject("Path").AddComponent<PathReference>();
            reference.transform.position = new Vector3(10, 0, 0);
            reference.PathPack.curves.AddRange(new[]
            {
                Line(new Vector3(0, 0, 0), new Vector3(4, 0, 0)),
                Line(new Vector3(4, 0, 0), new Vector3(4, 2, 0)),
                Line(new Vector3(4, 2, 0), new Vector3(0, 2, 0)),
            });
            var data = new FollowPathBehaviour().Set("pathReference", new ExposedReference<PathReference> { defaultValue = reference });
            var track = Asset<FollowPathTrack>();
            track.CreateClip(Asset<FollowPathClip>().Set("data", data), 0, 6);
            var body = new GameObject("Body").transform;
            var mixer = track.CreatePlayable(PlayableGraph.Create(), null);
            mixer.SetInputWeight(0, 1f);

            mixer.GetInput(0).SetTime(3);
            Frame<FollowPathMixer>(mixer, body);
            Assert.Equal(new Vector3(14, 1, 0), body.position);

            mixer.GetInput(0).SetTime(6);
            Frame<FollowPathMixer>(mixer, body);
            Assert.Equal(new Vector3(10, 2, 0), body.position);
        }

        /// <summary>
        /// Handles on the end points: the curve's midpoint is halfway between them.
        /// </summary>
        private static BezierCurve Line(Vector3 from, Vector3 to) => new BezierCurve()
            .Set("startPoint", from).Set("startHandle", from).Set("endHandle", to).Set("endPoint", to);

        [Fact]
        public void ShakeDrivesTheCameraNoiseByTheClipWeightAndDestroyingTheMixerSendsNoShake()
        {
            var profile = Asset<NoiseSettings>();
            profile.name = "Rumble";
            var track = Asset<ShakeTrack>();
            var clip = track.CreateClip(Asset<NoiseControlClip>()
                .Set("noiseSettings", new ExposedReference<NoiseSettings> { defaultValue = profile }), 0, 2);
            var camera = new GameObject("Camera").AddComponent<CinemachineVirtualCamera>();
            var graph = PlayableGraph.Create();
            var mixer = track.CreatePlayable(graph, null);
            Assert.Equal("Rumble", clip.displayName);

            mixer.SetInputWeight(0, 0.5f);
            Frame<ShakeMixer>(mixer, camera);
            var noise = camera.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
            Assert.Equal((profile, 0.5f, 0.5f), (noise.m_NoiseProfile, noise.m_AmplitudeGain, noise.m_FrequencyGain));
            Assert.Equal((profile, 0.5f), (Shaker.CurrentShake.NoiseSettings, Shaker.CurrentShake.Weight));

            graph.Destroy();
            Assert.Null(camera.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>());
            Assert.Equal((null, 0f), (Shaker.CurrentShake.NoiseSettings, Shaker.CurrentShake.Weight));
        }
    }
}
