// Stand-in for Febucci's text animator API (Febucci.UI), written for this project: the player
// shows and hides its text at once, raising onTextShowed and onTextDisappeared (the events a
// scene hooks up); nothing is animated.
using UnityEngine;
using UnityEngine.Events;

namespace Febucci.UI
{
    public class TextAnimatorPlayer : MonoBehaviour
    {
        public UnityEvent onTextShowed = new UnityEvent();
        public UnityEvent onTextDisappeared = new UnityEvent();

        public void StartShowingText(bool restart) => onTextShowed.Invoke();

        public void StartDisappearingText() => onTextDisappeared.Invoke();
    }
}
