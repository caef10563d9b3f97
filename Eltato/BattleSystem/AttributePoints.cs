/*
 * The three point pools of a battle entity that effects fill, drain or steal.
 */
namespace Eltato.BattleSystem
{
    public enum AttributePoints
    {
        Life,
        Mana,
        Stamina
    }
}
