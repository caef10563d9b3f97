using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Eltato.Shared.ExtensionMethods
{
    public static class MonoBehaviourExtensions
    {
        /// <summary>
        /// Selects the object at the end of the frame, so the press that led here is not handled
        /// again by what gets selected. Runs on the behaviour, which must be active.
        /// </summary>
        public static void SelectWithDelay(this MonoBehaviour behaviour, GameObject selected)
        {
            behaviour.StartCoroutine(SelectAtEndOfFrame(selected));
        }

        public static void SelectWithDelay(this MonoBehaviour behaviour, Selectable selected)
        {
            behaviour.SelectWithDelay(selected.gameObject);
        }

        private static IEnumerator SelectAtEndOfFrame(GameObject selected)
        {
            yield return new WaitForEndOfFrame();
            EventSystem.current.SetSelectedGameObject(selected);
        }
    }
}
