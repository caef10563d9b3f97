/*
 * Enumerates three hit-box states; Ready is zero, the default value.
 */
namespace Eltato.Player
{
    public enum HitBoxState
    {
        Ready,
        Attacking,
        WaitingNewState,
    }
}
