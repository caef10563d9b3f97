/*
 * Two gargoyle variants: City is 0 and Cathedral is 1.
 */
namespace Eltato.Data
{
    public enum GargoyleType {City, Cathedral}
}
