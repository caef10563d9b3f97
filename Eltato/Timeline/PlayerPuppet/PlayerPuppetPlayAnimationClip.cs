/*
 * Timeline clip asset that stores an animation name and, on each graph build, creates a
 * PlayerPuppetPlayAnimationBehaviour carrying that name.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.PlayerPuppet
{
    public class PlayerPuppetPlayAnimationClip : PlayableAsset, ITimelineClipAsset
    {
        public String animationName;
        
        public ClipCaps clipCaps
        {
            // No clip capabilities are offered, so these clips cannot be blended, looped or
            // speed-scaled in the editor.
            get { return ClipCaps.None; }
        }
        
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var playableBehaviour = ScriptPlayable<PlayerPuppetPlayAnimationBehaviour>.Create(graph);
            
            var behaviour = playableBehaviour.GetBehaviour();
            behaviour.animationName = animationName;
            
            return playableBehaviour;
        }
    }
}
