/*
 * One parameterless callback for any object that reacts to an extra button.
 */
namespace Eltato.UI {
    public interface IExtraButtonHandler {
        void OnExtraButton();
    }
}
