// Stand-in for TextMeshPro's TMPro API, written for this project: text labels hold their text,
// colour (alpha is the colour's) and colour gradient preset; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        public string text { get; set; }
        public float alpha
        {
            get => color.a;
            set
            {
                Color c = color;
                c.a = value;
                color = c;
            }
        }
        public TMP_ColorGradient colorGradientPreset { get; set; }

        public void SetText(string sourceText) => text = sourceText;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_ColorGradient : ScriptableObject { }
}
