/*
 * Equipment slots. Accessories and potions each take two slots, primary and secondary.
 */
namespace Eltato.Data
{
    public enum SlotType
    {
        Weapon,
        SubWeapon,
        Arrow,
        Armor,
        Shield,
        PrimaryAcessory,
        SecondaryAcessory,
        PrimaryPotion,
        SecondaryPotion,
    }
}
