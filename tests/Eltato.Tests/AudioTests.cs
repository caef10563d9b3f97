/*
 * Checks sound behaviour while the engine loop steps. A pendulum obstacle starts its event at the
 * bottom of its swing and does not overlap itself, and the player SFX game-over filter writes a
 * global FMOD parameter.
 */
using System.Linq;
using Eltato.Audio;
using Eltato.BattleSystem;
using Eltato.Player;
using Eltato.SceneObjects.Obstacles;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using Xunit;

namespace Eltato.Tests
{
    public class AudioTests : EngineTest
    {
        /// <summary>
        /// Wraps an event path in a SoundData asset and a SoundReference, the pair that the
        /// components under test hold.
        /// </summary>
        private static SoundReference Sound(string path)
        {
            var data = ScriptableObject.CreateInstance<SoundData>().Set("soundEvent", new EventReference { Path = path });
            return new SoundReference().Set("soundData", data);
        }

        [Fact]
        public void PendulumPlaysItsSoundAtTheBottomAgainOnlyOnceTheLastOneFinished()
        {
            var go = new GameObject("Pendulum");
            // Components are added while the object is inactive, and it is activated only after
            // their fields are filled, so their start-up code sees complete references.
            go.SetActive(false);
            go.AddComponent<PendulumObstacle>()
                .Set("pendulumBody", go.AddComponent<Rigidbody2D>())
                .Set("hitBox", go.AddComponent<HitBox>())
                .Set("soundReference", Sound("event:/Pendulum"));
            go.SetActive(true);

            EngineLoop.Step(0.02f);
            EventInstance first = RuntimeManager.Instances.Last();
            first.getPlaybackState(out PLAYBACK_STATE state);
            Assert.Equal(("event:/Pendulum", go.transform, PLAYBACK_STATE.PLAYING), (first.Path, first.AttachedTo, state));

            // The next pass of the bottom comes while the first sound still plays.
            EngineLoop.Run(1.6f);
            Assert.Same(first, RuntimeManager.Instances.Last());

            // Stopping with fade-out ends the first instance, so the bottom pass within the next
            // 1.6 s starts a new instance on the same event path.
            first.stop(STOP_MODE.ALLOWFADEOUT);
            EngineLoop.Run(1.6f);
            Assert.NotSame(first, RuntimeManager.Instances.Last());
            Assert.Equal("event:/Pendulum", RuntimeManager.Instances.Last().Path);
        }

        [Fact]
        public void GameOverFilterSetsTheGlobalParameter()
        {
            // SetGameOverLPF writes its argument into the global studio parameter read below, so
            // the value read back equals 0.25 exactly.
            new PlayerSFX().SetGameOverLPF(0.25f);

            RuntimeManager.StudioSystem.getParameterByName("LPFmodulation", out float value);
            Assert.Equal(0.25f, value);
        }
    }
}
