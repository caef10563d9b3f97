/*
 * Clip behaviour whose text comes from an I2 Localization LocalizedString, converted implicitly to
 * a string on each read.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.Playables;

namespace Eltato.Timeline.TextControl {
  [System.Serializable]
  public class TextLocalizedBehaviour : TextControlBehaviour {
    [SerializeField]
    LocalizedString text;

    public override string Text { get => text; }
  }
}
