// Stand-in for the FMOD audio engine's Unity API, written for this project. Plain: nothing is heard;
// the instances made and the buses asked for are kept where a caller can see what was played and set.
using System.Collections.Generic;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
    public static class RuntimeManager
    {
        private static readonly List<EventInstance> instances = new List<EventInstance>();
        private static readonly Dictionary<string, Bus> buses = new Dictionary<string, Bus>();

        /// <summary>Every instance made, in order.</summary>
        public static IReadOnlyList<EventInstance> Instances => instances;

        public static FMOD.Studio.System StudioSystem { get; } = new FMOD.Studio.System();

        public static EventInstance CreateInstance(EventReference eventReference)
        {
            var instance = new EventInstance(eventReference.Path);
            instances.Add(instance);
            return instance;
        }

        public static void AttachInstanceToGameObject(EventInstance instance, Transform transform)
        {
            instance.AttachedTo = transform;
        }

        public static Bus GetBus(string path)
        {
            if (!buses.TryGetValue(path, out Bus bus))
                buses[path] = bus = new Bus();
            return bus;
        }
    }
}
