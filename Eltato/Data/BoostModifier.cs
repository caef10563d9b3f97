/*
 * Boost kinds. Unity saves enum fields by number, so keep this order.
 */
namespace Eltato.Data
{
    public enum BoostModifier
    {
        Physical,
        Magic,
        Heath,
        Mana,
        Stamina
    }
}
