/*
 * Playable behaviour at the root of a player control track that finds the scene's PlayerController
 * when the graph starts. It forwards start, per-frame and stop calls to the alpha handler and then
 * the movement handler.
 */
using System.Collections.Generic;
using Eltato.Player;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.Player {
  public class PlayerControlMixer : PlayableBehaviour {
    public List<TimelineClip> Clips { get; set; }

    private readonly IPlayerMixerHandler[] handlers = {
      new PlayerAlphaHandler(),
      new PlayerMovementHandler()
    };

    private PlayerController playerController;

    public override void OnGraphStart(Playable playable) {
      playerController = Object.FindObjectOfType<PlayerController>();

      foreach (var handler in handlers) {
        // Handlers share the track's clip list, which the movement handler indexes by input
        // position when the playhead is between clips.
        handler.Clips = Clips;
        handler.Start(playable, playerController);
      }
    }

    public override void OnGraphStop(Playable playable) {
      foreach (var handler in handlers)
        handler.Stop(playable, playerController);
    }

    public override void ProcessFrame(Playable playable, FrameData info, object playerData) {
      foreach (var handler in handlers)
        handler.ProcessFrame(playable, playerController);
    }
  }
}
