// Stand-in for the FMOD audio engine's Unity API, written for this project: the serialized name of
// an audio event.
using System;

namespace FMODUnity
{
    [Serializable]
    public struct EventReference
    {
        public string Path;
    }
}
