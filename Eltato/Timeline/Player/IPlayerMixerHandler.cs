/*
 * Contract for the per-feature handlers the player control mixer drives: it assigns the track's
 * clips, then calls Start, ProcessFrame each frame, and Stop.
 */
using System.Collections.Generic;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using Eltato.Player;

namespace Eltato.Timeline.Player {
  public interface IPlayerMixerHandler {
    List<TimelineClip> Clips { get; set; }

    void Start(Playable playable, PlayerController controller);
    void Stop(Playable playable, PlayerController controller);
    void ProcessFrame(Playable playable, PlayerController controller);
  }
}
