/*
 * Supplies a fixed string, typed into a multi-line inspector field, as the clip's text.
 */
using UnityEngine;
using UnityEngine.Playables;

namespace Eltato.Timeline.TextControl {
  [System.Serializable]
  public class TextConstantBehaviour : TextControlBehaviour {
    [SerializeField, TextArea]
    private string text;

    public override string Text { get => text; }
  }
}
