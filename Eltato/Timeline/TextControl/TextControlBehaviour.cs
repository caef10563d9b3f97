/*
 * Base for clip behaviours the mixer reads text from; it yields an empty string unless a subclass
 * overrides it.
 */
using UnityEngine.Playables;

namespace Eltato.Timeline.TextControl {
  public class TextControlBehaviour : PlayableBehaviour {
    public virtual string Text { get => string.Empty; }
  }
}
