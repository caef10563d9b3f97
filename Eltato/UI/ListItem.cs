/*
 * Base for list entries that hold one data item and report selection, submission and cancel to
 * their list controller. T is the concrete subclass, so this as T hands the controller its own
 * typed entry. Setup must run before any of these callbacks.
 */
using UnityEngine;

namespace Eltato.UI
{
    public abstract class ListItem<T, U> : MonoBehaviour where T : ListItem<T, U>
    {
        public U Item { get; private set; }

        protected AutoScroll autoScroll;
        protected IListController<T> listController;

        public virtual void Setup(IListController<T> controller, U item, AutoScroll autoScroll)
        {
            this.listController = controller;
            this.Item = item;
            this.autoScroll = autoScroll;
        }

        public void OnSelect()
        {
            autoScroll.SelectItem(transform as RectTransform);
            listController.SelectListItem(this as T);
        }

        public void OnSubmit() => listController.SubmitListItem(this as T);

        public void OnCancel() => listController.CancelListItem();
    }
}
