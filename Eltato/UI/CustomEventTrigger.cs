/*
 * Runs an inspector-assigned UnityEvent when UIManager forwards the extra button to this selected
 * object.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Eltato.UI
{
    public class CustomEventTrigger : MonoBehaviour, IExtraButtonHandler
    {
        [SerializeField] UnityEvent onExtraBtn = null;

        public void OnExtraButton() => onExtraBtn.Invoke();
    }
}
