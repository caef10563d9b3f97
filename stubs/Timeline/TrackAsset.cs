// Stand-in for Unity's Timeline API, written for this project: plain. A track holds its clips and
// markers; its playable is its mixer with one input per clip, connected in clip order to the clip's
// playable. Timeline assets are not written: a host makes tracks, clips and markers in code.
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    public abstract class TrackAsset : PlayableAsset
    {
        private readonly List<TimelineClip> clips = new List<TimelineClip>();
        internal readonly List<Marker> markers = new List<Marker>();

        public IEnumerable<TimelineClip> GetClips() => clips;

        /// <summary>A clip that plays the asset from start for duration seconds.</summary>
        public TimelineClip CreateClip(PlayableAsset asset, double start, double duration)
        {
            var clip = new TimelineClip(asset, start, duration);
            clips.Add(clip);
            return clip;
        }

        public T CreateMarker<T>(double time) where T : Marker
        {
            T marker = CreateInstance<T>();
            marker.time = time;
            markers.Add(marker);
            return marker;
        }

        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount) => Playable.Create(graph, inputCount);

        public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
        {
            Playable mixer = CreateTrackMixer(graph, go, clips.Count);
            for (int i = 0; i < clips.Count; i++)
            {
                Playable input = clips[i].asset.CreatePlayable(graph, go);
                input.SetDuration(clips[i].duration);
                graph.Connect(input, 0, mixer, i);
            }
            return mixer;
        }

        /// <summary>Where the track's last clip or marker ends.</summary>
        internal double end
        {
            get
            {
                double last = 0;
                foreach (TimelineClip clip in clips) last = System.Math.Max(last, clip.end);
                foreach (Marker marker in markers) last = System.Math.Max(last, marker.time);
                return last;
            }
        }
    }

    public class TimelineClip
    {
        internal TimelineClip(PlayableAsset asset, double start, double duration)
        {
            this.asset = asset;
            this.start = start;
            this.duration = duration;
        }

        public PlayableAsset asset { get; }
        public double start { get; }
        public double duration { get; }
        public double end => start + duration;
        public string displayName { get; set; }
    }

    /// <summary>A track that holds only markers.</summary>
    public class MarkerTrack : TrackAsset { }

    public abstract class Marker : ScriptableObject
    {
        public double time { get; internal set; }
    }

    /// <summary>The tracks a director plays; it lasts until its last clip or marker.</summary>
    public class TimelineAsset : PlayableAsset
    {
        internal readonly List<TrackAsset> tracks = new List<TrackAsset>();

        public T CreateTrack<T>() where T : TrackAsset
        {
            T track = CreateInstance<T>();
            tracks.Add(track);
            return track;
        }

        public double duration
        {
            get
            {
                double last = 0;
                foreach (TrackAsset track in tracks) last = System.Math.Max(last, track.end);
                return last;
            }
        }
    }

    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }

    [System.Flags]
    public enum ClipCaps { None = 0, Blending = 1 }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class TrackColorAttribute : System.Attribute
    {
        public TrackColorAttribute(float r, float g, float b) { }
    }

    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
    public class TrackClipTypeAttribute : System.Attribute
    {
        public TrackClipTypeAttribute(System.Type clipClass) { }
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class TrackBindingTypeAttribute : System.Attribute
    {
        public TrackBindingTypeAttribute(System.Type type) { }
    }
}
