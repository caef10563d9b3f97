/*
 * Sub-weapon kinds, with Default as 0 ahead of the four named kinds.
 */
namespace Eltato.Data
{
    public enum SubWeaponCategory
    { 
        Default,
        Axe,
        Bomb,
        CombatCross,       
        Knife
    }
}
