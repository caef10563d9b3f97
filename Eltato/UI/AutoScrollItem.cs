/*
 * List entry that, when the event system selects it, hands its RectTransform to the AutoScroll
 * given in Setup, which must run first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Eltato.UI
{
    public class AutoScrollItem : MonoBehaviour, ISelectHandler
    {
        AutoScroll autoScroll;

        public virtual void Setup(AutoScroll autoScroll)
        {
            this.autoScroll = autoScroll;
        }

        public void OnSelect(BaseEventData eventData)
        {
            autoScroll.SelectItem(transform as RectTransform);
        }
    }
}
