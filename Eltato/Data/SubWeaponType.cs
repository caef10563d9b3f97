/*
 * Two throw styles: ObliqueThrow is 0 and FrontThrow is 1.
 */
namespace Eltato.Data
{
    public enum SubWeaponType
    {
        ObliqueThrow, FrontThrow
    }
}
