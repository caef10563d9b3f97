// Stand-in for Unity Gaming Services' core API, written for this project: the options handed to the
// initialisation, which holds none.
namespace Unity.Services.Core
{
    public class InitializationOptions
    {
    }
}
