/*
 * Two app choices: Default is 0 and Demo is 1.
 */
namespace Eltato.Data
{
    public enum SteamAppID
    {
        Default,
        Demo
    }
}
