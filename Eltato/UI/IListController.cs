/*
 * Select or submit an item of type T, or cancel without an item.
 */
using UnityEngine;

namespace Eltato.UI {
    public interface IListController<T> {
        void SelectListItem(T item);
        void SubmitListItem(T item);
        void CancelListItem();
    }
}
