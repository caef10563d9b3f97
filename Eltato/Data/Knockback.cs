/*
 * Disable is pinned at 0, so Weak, Medium and Strong are 1, 2 and 3.
 */
namespace Eltato.Data
{
    public enum Knockback { Disable = 0,Weak, Medium, Strong}
}
