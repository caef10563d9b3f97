/*
 * Kinds of reference, from save points and portals to sellers.
 */
namespace Eltato.Level
{
    public enum ReferenceType
    {
        MapReference,
        SavePoint,
        Portal,
        Seller,
        PointOfInterest
    }
}
