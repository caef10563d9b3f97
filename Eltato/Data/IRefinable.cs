/*
 * Implementers expose one read-only RefinementRecipe.
 */
namespace Eltato.Data
{
    public interface IRefinable
    {
        RefinementRecipe RefinementRecipe { get; }
    }
}
