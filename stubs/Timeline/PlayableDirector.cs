// Stand-in for Unity's Playables API, written for this project: plain. The director plays a timeline
// in game time: each frame every clip's input gets weight 1 inside the clip and 0 outside, with the
// clip's local time; the active clips' behaviours and then the track's mixer process the frame with
// the track's binding; markers passed send their notification to the receivers on the bound object
// (or the director's). At the end it stops, destroys the graph and raises stopped.
using System;
using System.Collections.Generic;
using UnityEngine.Timeline;

namespace UnityEngine.Playables
{
    public class PlayableDirector : MonoBehaviour, IExposedPropertyTable
    {
        private readonly Dictionary<Object, Object> bindings = new Dictionary<Object, Object>();
        private readonly Dictionary<PropertyName, Object> references = new Dictionary<PropertyName, Object>();
        private readonly List<(TrackAsset track, Playable playable)> outputs = new List<(TrackAsset, Playable)>();
        private PlayableGraph graph;
        private double currentTime;
        private double evaluatedTime;

        public TimelineAsset playableAsset { get; set; }
        public double duration => playableAsset != null ? playableAsset.duration : 0;
        public event Action<PlayableDirector> stopped;

        /// <summary>Setting the time jumps there: markers on the way are not sent.</summary>
        public double time
        {
            get => currentTime;
            set => currentTime = evaluatedTime = value;
        }

        public void SetGenericBinding(Object key, Object value) => bindings[key] = value;

        public void SetReferenceValue(PropertyName id, Object value) => references[id] = value;

        public Object GetReferenceValue(PropertyName id, out bool idValid)
        {
            idValid = references.TryGetValue(id, out Object value);
            return value;
        }

        public void Play()
        {
            if (graph != null || playableAsset == null) return;
            graph = PlayableGraph.Create();
            graph.SetResolver(this);
            foreach (TrackAsset track in playableAsset.tracks) outputs.Add((track, track.CreatePlayable(graph, gameObject)));
            graph.Play();
            // Markers at the start time count as passed.
            evaluatedTime = currentTime - 1e-9;
            Evaluate();
        }

        public void Stop()
        {
            if (graph == null) return;
            graph.Destroy();
            graph = null;
            outputs.Clear();
            time = 0;
            stopped?.Invoke(this);
        }

        public void Evaluate()
        {
            foreach ((TrackAsset track, Playable mixer) in outputs)
            {
                bindings.TryGetValue(track, out Object binding);
                int i = 0;
                foreach (TimelineClip clip in track.GetClips())
                {
                    Playable input = mixer.GetInput(i);
                    bool active = currentTime >= clip.start && currentTime < clip.end;
                    mixer.SetInputWeight(i++, active ? 1f : 0f);
                    input.SetTime(currentTime - clip.start);
                    if (active) input.Behaviour?.ProcessFrame(input, default, binding);
                }
                mixer.SetTime(currentTime);
                mixer.Behaviour?.ProcessFrame(mixer, default, binding);
                Notify(track, mixer, binding);
            }
            evaluatedTime = currentTime;
        }

        private void Notify(TrackAsset track, Playable origin, Object binding)
        {
            GameObject target = binding as GameObject ?? (binding as Component)?.gameObject ?? gameObject;
            foreach (Marker marker in track.markers)
            {
                if (!(marker is INotification notification) || marker.time <= evaluatedTime || marker.time > currentTime) continue;
                foreach (INotificationReceiver receiver in target.GetComponents<INotificationReceiver>())
                    receiver.OnNotify(origin, notification, null);
            }
        }

        private void Update()
        {
            if (graph == null) return;
            currentTime += Time.deltaTime;
            Evaluate();
            if (currentTime >= duration) Stop();
        }
    }
}
