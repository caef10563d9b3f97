/*
 * The kind of a hit. Plain hits are Physical; the others are the elements that tick damage,
 * immunities and the damage icons tell apart.
 */
namespace Eltato.Shared
{
    public enum DamageType
    {
        Physical,
        Poison,
        Bleed,
        Burning,
        Electric,
        Dark
    }
}
