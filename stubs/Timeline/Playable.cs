// Stand-in for Unity's Playables API, written for this project: plain. A playable is a node of a
// PlayableGraph: the behaviour it runs, its inputs with their weights, a local time and a duration.
using System;
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    /// <summary>What the graph keeps for one playable.</summary>
    internal sealed class PlayableNode
    {
        internal readonly PlayableBehaviour behaviour;
        internal readonly List<PlayableNode> inputs = new List<PlayableNode>();
        internal readonly List<float> weights = new List<float>();
        internal double time;
        internal double duration = double.MaxValue;

        internal PlayableNode(PlayableGraph graph, PlayableBehaviour behaviour)
        {
            this.behaviour = behaviour;
            graph.Add(this);
        }
    }

    public interface IPlayable
    {
        internal PlayableNode Node { get; }
    }

    public struct Playable : IPlayable
    {
        internal readonly PlayableNode node;

        internal Playable(PlayableNode node) { this.node = node; }

        PlayableNode IPlayable.Node => node;
        internal PlayableBehaviour Behaviour => node?.behaviour;

        public static Playable Create(PlayableGraph graph, int inputCount = 0)
        {
            var playable = new Playable(new PlayableNode(graph, null));
            playable.SetInputCount(inputCount);
            return playable;
        }

        public Type GetPlayableType() => node?.behaviour?.GetType();
    }

    public struct ScriptPlayable<T> : IPlayable where T : PlayableBehaviour, new()
    {
        private readonly PlayableNode node;

        private ScriptPlayable(PlayableNode node) { this.node = node; }

        PlayableNode IPlayable.Node => node;

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0) => Create(graph, null, inputCount);

        /// <summary>The behaviour is a copy of the template (a new one without), so each clip instance has its own.</summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            // The copy here is always a shallow MemberwiseClone of the template, so its
            // reference-type fields still point at the template's objects; Unity copies through
            // PlayableBehaviour.Clone, which a behaviour can override to copy more deeply.
            var playable = new ScriptPlayable<T>(new PlayableNode(graph, template == null ? new T() : template.Clone<T>()));
            playable.SetInputCount(inputCount);
            return playable;
        }

        public T GetBehaviour() => (T)node?.behaviour;

        public static implicit operator Playable(ScriptPlayable<T> playable) => new Playable(playable.node);

        /// <summary>Casts a playable whose behaviour is a T (or derives from it).</summary>
        public static explicit operator ScriptPlayable<T>(Playable playable)
        {
            if (playable.node != null && !(playable.node.behaviour is T))
                throw new InvalidCastException($"Can't cast a playable of {playable.GetPlayableType()} to ScriptPlayable<{typeof(T).Name}>.");
            return new ScriptPlayable<T>(playable.node);
        }
    }

    public static class PlayableExtensions
    {
        public static bool IsNull<U>(this U playable) where U : struct, IPlayable => playable.Node == null;

        public static int GetInputCount<U>(this U playable) where U : struct, IPlayable => playable.Node.inputs.Count;

        public static void SetInputCount<U>(this U playable, int value) where U : struct, IPlayable
        {
            PlayableNode node = playable.Node;
            while (node.inputs.Count < value)
            {
                node.inputs.Add(null);
                node.weights.Add(0f);
            }
            node.inputs.RemoveRange(value, node.inputs.Count - value);
            node.weights.RemoveRange(value, node.weights.Count - value);
        }

        public static Playable GetInput<U>(this U playable, int inputIndex) where U : struct, IPlayable
            => new Playable(playable.Node.inputs[inputIndex]);

        public static float GetInputWeight<U>(this U playable, int inputIndex) where U : struct, IPlayable
            => playable.Node.weights[inputIndex];

        public static void SetInputWeight<U>(this U playable, int inputIndex, float weight) where U : struct, IPlayable
            => playable.Node.weights[inputIndex] = weight;

        public static double GetTime<U>(this U playable) where U : struct, IPlayable => playable.Node.time;

        public static void SetTime<U>(this U playable, double value) where U : struct, IPlayable => playable.Node.time = value;

        public static double GetDuration<U>(this U playable) where U : struct, IPlayable => playable.Node.duration;

        public static void SetDuration<U>(this U playable, double value) where U : struct, IPlayable => playable.Node.duration = value;
    }
}
