/*
 * Tests the custom Timeline tracks. Most tests build a track's mixer through CreatePlayable and
 * call its behaviour's ProcessFrame by hand, after setting input weights and clip times. The
 * marker and puppet tests instead play a TimelineAsset through a PlayableDirector while EngineLoop
 * advances time. Assertions cover what each mixer writes to its binding, what stopping or
 * destroying the graph leaves behind, and the clip display names the tracks derive. Tests that
 * need a player take one from PlayerTests.NewPlayer and destroy it at the end.
 */
using System.Linq;
using Cinemachine;
using Eltato.Paths;
using Eltato.Player;
using Eltato.Shake;
using Eltato.Shared;
using Eltato.Timeline;
using Eltato.Timeline.Dialogue;
using Eltato.Timeline.FollowPath;
using Eltato.Timeline.GameEventInvoker;
using Eltato.Timeline.InputWeight;
using Eltato.Timeline.Player;
using Eltato.Timeline.PlayerPuppet;
using Eltato.Timeline.Shake;
using Eltato.Timeline.TextControl;
using Eltato.UI;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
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

        /// <summary>
        /// Casts the mixer to the script playable of T and calls ProcessFrame with default frame
        /// data. The cast fails if the track's mixer behaviour is of another type.
        /// </summary>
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

            // 0.3 + 0.7 = 1 is written to the bound float variable. Stopping the graph writes -1.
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
            // The curves are given in the path's local space and offset by its (10, 0, 0)
            // position. They run 4 right, 2 up and 4 left over a 6 s clip.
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

            // 3 s of 6 lands midway along the second curve: local (4, 1), world (14, 1, 0). At 6 s
            // the body is at the last curve's end point, local (0, 2).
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
            // The clip takes its display name from the noise profile's name.
            var clip = track.CreateClip(Asset<NoiseControlClip>()
                .Set("noiseSettings", new ExposedReference<NoiseSettings> { defaultValue = profile }), 0, 2);
            var camera = new GameObject("Camera").AddComponent<CinemachineVirtualCamera>();
            var graph = PlayableGraph.Create();
            var mixer = track.CreatePlayable(graph, null);
            Assert.Equal("Rumble", clip.displayName);

            // At weight 0.5 the mixer gives the bound camera a Perlin noise component with the
            // profile and with amplitude and frequency gain both at 0.5. It also sets
            // Shaker.CurrentShake to the same profile and weight.
            mixer.SetInputWeight(0, 0.5f);
            Frame<ShakeMixer>(mixer, camera);
            var noise = camera.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
            Assert.Equal((profile, 0.5f, 0.5f), (noise.m_NoiseProfile, noise.m_AmplitudeGain, noise.m_FrequencyGain));
            Assert.Equal((profile, 0.5f), (Shaker.CurrentShake.NoiseSettings, Shaker.CurrentShake.Weight));

            // Destroying the graph removes the noise component and resets CurrentShake to no
            // profile at weight 0.
            graph.Destroy();
            Assert.Null(camera.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>());
            Assert.Equal((null, 0f), (Shaker.CurrentShake.NoiseSettings, Shaker.CurrentShake.Weight));
        }

        [Fact]
        public void ADialogueClipGainingWeightIsSentOnceToTheDialogueBoxForItsLength()
        {
            using var scene = new UIScene();
            var dialogue = scene.Make<DialogueManager>();
            var animator = dialogue.Get<Animator>("animator");
            var track = Asset<DialogueTrack>();
            var clip = track.CreateClip(Asset<DialogueClip>().Set("data", new DialogueBehaviour()
                .Set("name", new LocalizedString("Dialogue/Eltato")).Set("sentence", new LocalizedString("Dialogue/Hello"))), 0, 5);
            var graph = PlayableGraph.Create();
            var mixer = track.CreatePlayable(graph, null);
            graph.Play();
            // The display name joins the localized speaker and sentence as "speaker: sentence" and
            // cuts it short with an ellipsis.
            Assert.Equal("Eltato: Hello. The bonfire keeps the ni...", clip.displayName);

            mixer.SetInputWeight(0, 1f);
            // At weight 1 the clip fills the cutscene speaker and sentence texts, and the animator
            // stays in the fade-in state at 4.9 s of the 5 s clip. By 5.1 s, after another frame,
            // it is in the fade-out state.
            Frame<DialogueMixer>(mixer, null);
            Assert.Equal(("Eltato", "Hello. The bonfire keeps the night away."),
                (dialogue.Get<TextMeshProUGUI>("speakerCutscene").text, dialogue.Get<TextMeshProUGUI>("sentenceCutscene").text));
            EngineLoop.Run(4.9f);
            Assert.Equal("CutsceneSentence_FadeIn", animator.CurrentState);
            EngineLoop.Run(0.2f);
            Frame<DialogueMixer>(mixer, null);
            Assert.Equal("CutsceneSentence_FadeOut", animator.CurrentState);

            // Stopping the graph hides the dialogue manager's object.
            graph.Stop();
            Assert.False(dialogue.gameObject.activeSelf);
        }

        [Fact]
        public void PlaybackPassingAMarkerInvokesItsGameEventOnce()
        {
            var timeline = Asset<TimelineAsset>();
            var track = timeline.CreateTrack<GameEventEmitterTrack>();
            var gameEvent = Asset<GameEvent>();
            // The marker sits at 1 s. At 0.9 s it has not fired, and by 1.9 s it has raised the
            // event exactly once.
            track.CreateMarker<GameEventMarker>(1).Set("gameEvent", gameEvent);
            int raised = 0;
            gameEvent += () => raised++;
            var director = new GameObject("Director").AddComponent<PlayableDirector>();
            director.playableAsset = timeline;
            // The track is bound to a GameEventReceiver, which the director's notifications reach.
            director.SetGenericBinding(track, new GameObject("Receiver").AddComponent<GameEventReceiver>());

            director.Play();
            EngineLoop.Run(0.9f);
            Assert.Equal(0, raised);
            EngineLoop.Run(1f);
            Assert.Equal(1, raised);
        }

        [Fact]
        public void PlayerControlFadesThePlayerByTheClipWeightAndMovesItTowardsTheClipPoint()
        {
            var player = PlayerTests.NewPlayer();
            var sprite = player.GetComponentInChildren<SpriteRenderer>(true);
            var point = new GameObject("Point").transform;
            point.position = new Vector3(4, 2);
            var track = Asset<PlayerControlTrack>();
            track.CreateClip(Asset<PlayerMovementClip>().Set("data", new PlayerMovementBehaviour()
                .Set("position", new ExposedReference<Transform> { defaultValue = point })), 0, 2);
            track.CreateClip(Asset<PlayerAlphaClip>().Set("data", new PlayerAlphaBehaviour().Set("alpha", 0.2f)), 0, 2);
            var graph = PlayableGraph.Create();
            var mixer = track.CreatePlayable(graph, null);
            graph.Play();

            // The movement clip at full weight, 0.5 s into 2 s, puts the player at (1, 0.5), a
            // quarter of (4, 2). The alpha clip at weight 0.5 blends 1 towards 0.2: 1 - 0.5 × 0.8
            // = 0.6.
            mixer.SetInputWeight(0, 1f);
            mixer.SetInputWeight(1, 0.5f);
            mixer.GetInput(0).SetTime(0.5);
            Frame<PlayerControlMixer>(mixer, null);
            Assert.Equal(0.6f, sprite.color.a, 5);
            Assert.Equal(new Vector3(1, 0.5f), player.ParentTransform.position);

            // Stopping the graph gives the sprite full alpha again.
            graph.Stop();
            Assert.Equal(1f, sprite.color.a);
            Object.DestroyImmediate(player.gameObject);
        }

        [Fact]
        public void ThePuppetTrackHidesThePlayerAndPlaysTheClipStateOnTheFivePuppetAnimators()
        {
            var player = PlayerTests.NewPlayer();
            var sprite = player.GetComponentInChildren<SpriteRenderer>(true);
            var puppet = new GameObject("Puppet").AddComponent<PlayerPuppet>();
            // Each of the five puppet animator fields gets its own animator with a 2 s Bow state.
            var layers = new[] { "puppetPlayerAnimator", "puppetPrimaryAnimator", "puppetSecondaryAnimator", "puppetBackAnimator", "puppetCapeAnimator" }
                .Select(field =>
                {
                    var animator = new GameObject(field).AddComponent<Animator>();
                    animator.SetStateLength("Bow", 2f);
                    puppet.Set(field, animator);
                    return animator;
                }).ToList();
            Inspector.Wire(puppet, puppet.transform);
            var timeline = Asset<TimelineAsset>();
            var track = timeline.CreateTrack<PlayerPuppetControlTrack>();
            var clip = track.CreateClip(Asset<PlayerPuppetPlayAnimationClip>().Set("animationName", "Bow"), 0, 2);
            var director = new GameObject("Director").AddComponent<PlayableDirector>();
            director.playableAsset = timeline;
            director.SetGenericBinding(track, puppet);

            // Playing hides the player sprite at once and names the clip after its animation. At
            // 0.5 s every animator is a quarter through the 2 s Bow, and at 2.1 s, past the clip's
            // end, the sprite is visible again.
            director.Play();
            Assert.Equal(("Play: Bow", 0f), (clip.displayName, sprite.color.a));
            EngineLoop.Run(0.5f);
            Assert.All(layers, animator => Assert.Equal(0.25f, animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 3));
            Assert.All(layers, animator => Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Bow")));
            EngineLoop.Run(1.6f);
            Assert.Equal(1f, sprite.color.a);
            Object.DestroyImmediate(player.gameObject);
        }

        [Fact]
        public void TheTextTrackShowsTheHeaviestClipAtTheSummedWeightAndKeepsItsTextOutsideClips()
        {
            var track = Asset<TextControlTrack>();
            foreach (var text in new[] { "A", "B" })
                track.CreateClip(Asset<TextConstantClip>().Set("template", new TextConstantBehaviour().Set("text", text)), 0, 1);
            var label = new GameObject("Label").AddComponent<TextMeshProUGUI>();
            var mixer = track.CreatePlayable(PlayableGraph.Create(), null);

            // The heavier clip, B at 0.7, supplies the text, and alpha is the summed weight, 1.
            // With both weights at 0, as outside any clip, the text stays B and alpha drops to 0.
            mixer.SetInputWeight(0, 0.3f);
            mixer.SetInputWeight(1, 0.7f);
            Frame<TextControlMixer>(mixer, label);
            Assert.Equal(("B", 1f), (label.text, label.color.a));

            mixer.SetInputWeight(0, 0f);
            mixer.SetInputWeight(1, 0f);
            Frame<TextControlMixer>(mixer, label);
            Assert.Equal(("B", 0f), (label.text, label.color.a));
        }
    }
}
