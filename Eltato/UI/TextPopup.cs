/*
 * Sets the text of a TextMeshPro label, optionally also applying a colour gradient preset.
 */
using TMPro;
using UnityEngine;

namespace Eltato.UI
{
    public class TextPopup : MonoBehaviour
    {
        [SerializeField] TextMeshProUGUI text = null;

        public void SetText(string value) => text.text = value;
        public void SetText(string value, TMP_ColorGradient color)
        {
            text.text = value;
            text.colorGradientPreset = color;
        }
    }
}
