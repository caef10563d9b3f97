// Stand-in for Unity Gaming Services' core API, written for this project. A plain stand-in of an
// outside service: it reaches no server, and initialising completes at once.
using System.Threading.Tasks;

namespace Unity.Services.Core
{
    public static class UnityServices
    {
        public static Task InitializeAsync(InitializationOptions options) => Task.CompletedTask;
    }
}
