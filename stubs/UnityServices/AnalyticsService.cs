// Stand-in for Unity Gaming Services' analytics API, written for this project. A plain stand-in of an
// outside service: it reaches no server, reports that no consent is needed, and keeps the custom
// events it is sent where a caller can read them.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Unity.Services.Analytics
{
    public class AnalyticsService
    {
        private readonly List<KeyValuePair<string, IDictionary<string, object>>> customEvents =
            new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static AnalyticsService Instance { get; } = new AnalyticsService();

        /// <summary>Every custom event sent, in order: its name and its parameters.</summary>
        public IReadOnlyList<KeyValuePair<string, IDictionary<string, object>>> CustomEvents => customEvents;

        /// <summary>The identifiers of the consents the player must give first: none.</summary>
        public Task<List<string>> CheckForRequiredConsents() => Task.FromResult(new List<string>());

        public void CustomData(string eventName, IDictionary<string, object> eventParams)
        {
            customEvents.Add(new KeyValuePair<string, IDictionary<string, object>>(eventName, eventParams));
        }

        /// <summary>Events are kept as they are sent, so there is nothing left to send.</summary>
        public void Flush()
        {
        }
    }
}
