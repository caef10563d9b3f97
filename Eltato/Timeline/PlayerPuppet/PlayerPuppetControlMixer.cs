/*
 * Hides the scene's player while a puppet track's graph runs, setting its alpha to 0 when the
 * graph starts and back to 1 when it stops.
 */
using System;
using Eltato.Player;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.PlayerPuppet
{
    public class PlayerPuppetControlMixer : PlayableBehaviour
    {
        /// <summary>
        /// Found once at graph start and reused at stop; if no PlayerController exists it stays
        /// null and both alpha changes are skipped.
        /// </summary>
        private PlayerController playerController;

        public override void OnGraphStart(Playable playable)
        {
            base.OnGraphStart(playable);
            
            playerController = UnityEngine.Object.FindObjectOfType<PlayerController>();
            if (playerController != null) {
                playerController.SetAlpha(0f);
            }
        }
        
        public override void OnGraphStop(Playable playable)
        {
            base.OnGraphStop(playable);
            if (playerController != null) {
                playerController.SetAlpha(1f);
            }
        }

    }
}
