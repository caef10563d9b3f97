/*
 * Drives the player's alpha from the blended alpha clips each frame and restores full opacity when
 * the graph stops.
 */
using System.Collections.Generic;
using Eltato.Player;
using Eltato.Shared.ExtensionMethods;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.Player {
  public class PlayerAlphaHandler : IPlayerMixerHandler {
    public List<TimelineClip> Clips { get; set; }

    public void Start(Playable playable, PlayerController controller) {
      // Nothing to do here.
    }

    public void Stop(Playable playable, PlayerController controller) {
      if (controller != null)
        controller.SetAlpha(1f);
    }

    public void ProcessFrame(Playable playable, PlayerController controller) {
      var alpha = 1f;
      var inputsCount = playable.GetInputCount();

      for (var i = 0; i < inputsCount; i++) {
        var inputWeight = playable.GetInputWeight(i);
        if (inputWeight > 0) {
          var input = playable.GetInput(i);
          if (input.IsType<PlayerAlphaBehaviour>()) {
            var playerAlphaBehaviour = input.GetBehaviourByInput<PlayerAlphaBehaviour>();
            // Each clip lowers alpha by its shortfall from 1, scaled by its weight, so with no
            // active clips alpha stays 1. Example: one clip at alpha 0.2 with weight 0.5 gives 1 -
            // 0.8 × 0.5 = 0.6.
            alpha -= (1 - playerAlphaBehaviour.Alpha) * inputWeight;
          }
        }
      }

      if (controller != null)
        controller.SetAlpha(alpha);
    }
  }
}
