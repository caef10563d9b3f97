/*
 * Enumerates four animator states; Standard is zero, the default value.
 */
namespace Eltato.Player
{
    public enum AnimatorState
    {
        Standard,
        NewRequest,
        LoadingRequest,
        PlayingRequest
    }
}
