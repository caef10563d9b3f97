/*
 * Lists three fade choices; None comes first, so it is the default value.
 */
namespace Eltato.UI {
    public enum FadeType {
        None,
        Soft,
        Hard
    }
}
