/*
 * Shield sizes, with None last as value 2.
 */
namespace Eltato.Data
{
    public enum ShieldType
    {
        Small, 
        Large, 
        None
    }
}
