/*
 * Four directions plus None, which comes last as value 4.
 */
namespace Eltato.Data
{
    public enum SpecialCommand
    {
        Up,
        Down,
        Left,
        Right,
        None
    }
}
