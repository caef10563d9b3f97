/*
 * Target platforms, numbered 0 to 3. Note that the enum itself is named PlatformType.
 */
namespace Eltato.Data
{
    public enum PlatformType
    {
        Steam,  // PC
        Nintendo,  // SWITCH
        PlayStation,  // PS4, PS5
        Xbox,  // XboxOne
    }
}
