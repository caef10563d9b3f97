/*
 * Holds four independently settable integer upgrade amounts: physical, magic and special damage,
 * and armor.
 */
namespace Eltato.Player.References
{
    public class UpgradeModifier
    {
        public int PhysicalDamageUpgrade { get; set; }
        public int MagicDamageUpgrade { get; set; }
        public int SpecialDamageUpgrade { get; set; }
        public int ArmorUpgrade { get; set; }
    }
}
