// Stand-in for Unity's UnityEngine.UI API, written for this project: selectables that become the
// current event system's selected object and take moves, buttons that invoke onClick when
// submitted (a host moves and submits them as the event system would), sliders that raise
// onValueChanged when their value changes; nothing is drawn or navigated.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IMoveHandler
    {
        public bool interactable { get; set; } = true;
        public Navigation navigation { get; set; }

        public virtual void Select()
        {
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
        }

        public virtual void OnMove(AxisEventData eventData) { }
    }

    public struct Navigation
    {
        public enum Mode { None = 0 }

        public Mode mode { get; set; }
        public Selectable selectOnUp { get; set; }
        public Selectable selectOnDown { get; set; }
    }

    public class Button : Selectable, ISubmitHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public void OnSubmit(BaseEventData eventData)
        {
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        private float sliderValue;

        /// <summary>Kept between 0 and 1, the slider's default range.</summary>
        public float value
        {
            get => sliderValue;
            set
            {
                float clamped = Mathf.Clamp01(value);
                if (clamped == sliderValue) return;
                sliderValue = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
    }

    public class Scrollbar : Selectable { }
}
