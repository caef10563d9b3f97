/*
 * Customisation button with a fill image whose colour and visibility can be set separately; Select
 * gives the button focus.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Eltato.UI
{
    public class CharacterCreationButton : MonoBehaviour
    {
        [SerializeField] Button button = null;
        [SerializeField] Image fill = null;

        public void SetFillColor(Color color, bool fillActive = true) 
        {
            fill.color = color;
            SetActiveFill(fillActive);
        } 

        public void SetActiveFill(bool active) => fill.gameObject.SetActive(active);

        public void Select() => button.Select();
    }
}
