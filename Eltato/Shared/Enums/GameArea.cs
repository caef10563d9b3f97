/*
 * The areas of the world; the map colours its rooms by area and the save keeps the time spent in
 * each.
 */
namespace Eltato.Shared.Enums
{
    public enum GameArea
    {
        Cave,
        City,
        Forest,
        Cathedral,
        Float,
        Temple,
        Eltato,
        Terrakan
    }
}
