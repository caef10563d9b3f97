// Stand-in for the FMOD audio engine's Studio API, written for this project: the studio system,
// whose global parameters keep the value last set.
using System.Collections.Generic;

namespace FMOD.Studio
{
    public class System
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void setParameterByName(string name, float value, bool ignoreseekspeed = false) => parameters[name] = value;

        public void getParameterByName(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}
