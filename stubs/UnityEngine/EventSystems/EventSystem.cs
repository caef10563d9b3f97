// Stand-in for Unity's UnityEngine.EventSystems API, written for this project: the enabled event
// system is the current one; it holds the selected object and tells that object's select handlers,
// as the engine's does. Nothing reads a pointer or a device: a host selects, moves and submits.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; private set; }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            if (selected == currentSelectedGameObject) return;
            currentSelectedGameObject = selected;
            if (selected == null) return;
            var eventData = new BaseEventData(this);
            foreach (ISelectHandler handler in selected.GetComponents<ISelectHandler>())
            {
                if (!(handler is Behaviour behaviour) || behaviour.isActiveAndEnabled) handler.OnSelect(eventData);
            }
        }

        private void OnEnable()
        {
            if (current == null) current = this;
        }

        private void OnDisable()
        {
            if (current == this) current = null;
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public interface IEventSystemHandler { }

    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    public interface ISubmitHandler : IEventSystemHandler
    {
        void OnSubmit(BaseEventData eventData);
    }

    public interface ICancelHandler : IEventSystemHandler
    {
        void OnCancel(BaseEventData eventData);
    }

    public interface IMoveHandler : IEventSystemHandler
    {
        void OnMove(AxisEventData eventData);
    }

    public enum MoveDirection { Left = 0, Up = 1, Right = 2, Down = 3, None = 4 }

    /// <summary>A navigation move sent to the selected object.</summary>
    public class AxisEventData : BaseEventData
    {
        public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }

        public MoveDirection moveDir { get; set; }
    }
}
