/*
 * Release stages, numbered 0 to 2 in declaration order.
 */
namespace Eltato.Data
{
    public enum EnvironmentState
    {
        Develop,
        Staging,
        Release
    }
}
