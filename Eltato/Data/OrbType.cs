/*
 * LENGTH sits last, so its value of 3 equals the number of orb kinds.
 */
namespace Eltato.Data
{
    public enum OrbType
    {
        Health,
        Mana,
        Stamina,
        LENGTH
    }
}
