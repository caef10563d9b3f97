/*
 * Six weapon classes, numbered 0 to 5 in declaration order.
 */
namespace Eltato.Data
{
    public enum WeaponClass
    {
        LightMelee,
        HeavyMelee,
        Assassin, 
        Mage, 
        Range,
        Scourge,
    }
}
