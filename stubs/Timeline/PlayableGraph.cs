// Stand-in for Unity's Playables API, written for this project: plain. The graph holds its playables,
// connects them, and raises the behaviours' graph callbacks when it plays, stops and is destroyed.
using System;
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public class PlayableGraph
    {
        private readonly List<PlayableNode> playables = new List<PlayableNode>();
        private IExposedPropertyTable resolver;
        private bool playing;

        public static PlayableGraph Create() => new PlayableGraph();

        internal void Add(PlayableNode node) => playables.Add(node);

        /// <summary>Where the clips resolve their exposed references: the director that plays the graph.</summary>
        public IExposedPropertyTable GetResolver() => resolver;

        internal void SetResolver(IExposedPropertyTable table) => resolver = table;

        public bool IsPlaying() => playing;

        public bool Connect<U, V>(U source, int sourceOutputPort, V destination, int destinationInputPort)
            where U : struct, IPlayable where V : struct, IPlayable
        {
            destination.Node.inputs[destinationInputPort] = source.Node;
            return true;
        }

        /// <summary>OnGraphStart on every playable, then OnBehaviourPlay.</summary>
        public void Play()
        {
            if (playing) return;
            playing = true;
            ForEach((b, p) => b.OnGraphStart(p));
            ForEach((b, p) => b.OnBehaviourPlay(p, default));
        }

        /// <summary>OnBehaviourPause on every playable, then OnGraphStop.</summary>
        public void Stop()
        {
            if (!playing) return;
            playing = false;
            ForEach((b, p) => b.OnBehaviourPause(p, default));
            ForEach((b, p) => b.OnGraphStop(p));
        }

        /// <summary>Stops the graph if it plays, then OnPlayableDestroy on every playable.</summary>
        public void Destroy()
        {
            Stop();
            ForEach((b, p) => b.OnPlayableDestroy(p));
            playables.Clear();
        }

        private void ForEach(Action<PlayableBehaviour, Playable> call)
        {
            foreach (PlayableNode node in playables.ToArray())
            {
                if (node.behaviour != null) call(node.behaviour, new Playable(node));
            }
        }
    }
}
