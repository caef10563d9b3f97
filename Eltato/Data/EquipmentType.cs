/*
 * Equipment kinds. SlotType splits accessories and potions into primary and secondary slots.
 */
namespace Eltato.Data
{
    public enum EquipmentType
    {
        Weapon,
        SubWeapon,
        Arrow,
        Armor,
        Shield,
        Acessory,
        Potion,
    }
}
