/*
 * Moves the player's parent transform between the targets of movement clips. During a clip it
 * interpolates from the previous clip's target, or from the position recorded at graph start, to
 * the current target. Between clips, in edit mode only, it snaps to the target of the last clip
 * that has ended. When the graph stops in edit mode it restores the recorded position.
 */
using System.Collections.Generic;
using Eltato.Player;
using Eltato.Shared.ExtensionMethods;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.Player {
  public class PlayerMovementHandler : IPlayerMixerHandler {
    public List<TimelineClip> Clips { get; set; }

    private Vector2 defaultPosition;
    private Vector2 startPosition;
    private PlayerMovementBehaviour currentPoint;

    public void Start(Playable playable, PlayerController controller) {
      if (controller != null)
        defaultPosition = controller.ParentTransform.position;
    }

    public void Stop(Playable playable, PlayerController controller) {
      // Only edit-mode previews are undone; in play mode the player stays where the timeline left
      // it.
      if (controller != null && !Application.isPlaying)
        controller.ParentTransform.position = defaultPosition;
    }

    public void ProcessFrame(Playable playable, PlayerController controller) {
      if (controller == null)
        return;

      var inputIndex = playable.GetCurrentInputIndex();

      if (inputIndex != -1) {
        var input = playable.GetInput(inputIndex);
        var isType = input.IsType<PlayerMovementBehaviour>();

        if (isType) {
          var movementBehaviour = input.GetBehaviourByInput<PlayerMovementBehaviour>();

          // The start position is recomputed only when the active clip changes, so it stays fixed
          // for the whole clip.
          if (movementBehaviour != currentPoint) {
            currentPoint = movementBehaviour;

            var pointBefore = GetPointBefore(playable, inputIndex);
            // Start from the nearest earlier movement input's target; for the first clip, use the
            // recorded default.
            startPosition = pointBefore?.Position ?? defaultPosition;
          }

          ApplyMovement(input, controller);
          return;
        }
      }
      if (playable.HasInputOfType<PlayerMovementBehaviour>())
        HandleSpaceBetweenMovementClips(playable, controller);
    }

    private static PlayerMovementBehaviour GetPointBefore(Playable playable, int inputIndex) {
      for (var i = inputIndex - 1; i >= 0; i--) {
        var input = playable.GetInput(i);
        if (input.IsType<PlayerMovementBehaviour>())
          return input.GetBehaviourByInput<PlayerMovementBehaviour>();
      }

      return null;
    }

    private void ApplyMovement(Playable input, PlayerController controller) {
      if (currentPoint is not null && !input.IsNull()) {
        // Example: start (0,0), target (4,0), time 1 of duration 4 gives 0.25, so the player sits
        // at (1,0).
        var normalizedTime = (float) (input.GetTime() / input.GetDuration());
        var position = Vector2.Lerp(startPosition, currentPoint.Position, normalizedTime);

        controller.ParentTransform.position = position;
      }
    }

    private void HandleSpaceBetweenMovementClips(Playable playable, PlayerController controller) {
      if (!Application.isPlaying) {
        var currentTime = (float) playable.GetTime();
        var closerPoint  = GetCloserPoint(playable, currentTime);

        controller.ParentTransform.position = closerPoint?.Position ?? defaultPosition;
      }
    }

    private PlayerMovementBehaviour GetCloserPoint(Playable playable, float currentTime) {
      PlayerMovementBehaviour currentPoint = null;
      var inputsCount = playable.GetInputCount();

      for (var i = 0; i < inputsCount; i++) {
        var input = playable.GetInput(i);

        if (input.IsType<PlayerMovementBehaviour>()) {
          // Clips[i] is assumed to match input i; inputs are walked in order, and the scan stops
          // at the first movement clip that has not yet ended.
          if (Clips[i].end <= currentTime)
            currentPoint = input.GetBehaviourByInput<PlayerMovementBehaviour>();
          else
            break;
        }
      }

      return currentPoint;
    }
  }
}
