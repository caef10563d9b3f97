/*
 * Holds the references for one tab. OpenTab and CloseTab switch the tab's view and its selection
 * marker together, and SetActive shows or hides the tab header along with its divider. Hidden is
 * true when the header's object is inactive.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Eltato.UI.Gameplay
{
    [System.Serializable]
    public class TabGroup
    {
        #region VARIABLES

        [SerializeField] private Image tabSelection;
        [SerializeField] private GameObject selection;
        [SerializeField] private GameObject tabView;
        [SerializeField] private GameObject division;

        public bool Hidden => !tabSelection.gameObject.activeSelf;

        #endregion

        #region TAB SELECTION

        public void OpenTab()
        {
            tabView.SetActive(true);
            selection.SetActive(true);
        }
        public void CloseTab()
        {
            tabView.SetActive(false);
            selection.SetActive(false);
        }

        #endregion

        public void SetActive(bool active)
        {
            tabSelection.gameObject.SetActive(active);
            // The divider is optional; it is skipped when unassigned.
            if (division != null) division.SetActive(active);
        }
    }
}
