/*
 * Each frame, writes the text track's clips onto the bound TextMeshPro component: the input with
 * the largest weight supplies the text, and the summed weights set the alpha. On first use it
 * records the component's text and alpha, and restores them when the graph stops outside play
 * mode.
 */
using UnityEngine;
using UnityEngine.Playables;

namespace Eltato.Timeline.TextControl {
  public class TextControlMixer : PlayableBehaviour {
    TMPro.TMP_Text tmpText;
    string defaultText;
    float defaultAlpha;

    public override void ProcessFrame(Playable playable, FrameData info, object playerData) {
      // The binding is resolved on the first frame that has a TMP_Text; until then frames do
      // nothing.
      if(!tmpText) {
        var tmp = playerData as TMPro.TMP_Text;
        if(tmp == null) return;

        tmpText = tmp;
        defaultText = tmpText.text;
        defaultAlpha = tmpText.color.a;
      }
      
      int inputCount = playable.GetInputCount();
      float wSum = 0f;
      float wMax = 0f;

      for(int i = 0; i < inputCount; i++) {
        float w = playable.GetInputWeight(i);
        var behaviour = GetBehaviourFromPlayable(playable, i);

        // With strict greater-than, the earlier of two equal weights wins, and zero-weight inputs
        // never change the text.
        if(w > wMax) {
          wMax = w;
          tmpText.SetText(behaviour.Text);
        }

        wSum += w;
      }

      // Clips blending at 0.3 and 0.7 give alpha 1.0; with no active clip, alpha becomes 0.
      SetAlpha(wSum);
    }
    
    public override void OnGraphStop(Playable playable) {
      if(!Application.isPlaying && tmpText) {
        tmpText.text = defaultText;
        SetAlpha(defaultAlpha);
      }
    }

    private static TextControlBehaviour GetBehaviourFromPlayable(Playable playable, int index) {
      return ((ScriptPlayable<TextControlBehaviour>) playable.GetInput(index)).GetBehaviour();
    }

    private void SetAlpha(float alpha) {
      var c = tmpText.color;
      c.a = alpha;
      tmpText.color = c;
    }
  }
}
