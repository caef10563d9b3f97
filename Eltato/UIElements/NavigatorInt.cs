/*
 * A selectable number picker within a range, such as a quantity to buy or craft. Moving left or
 * right while it is selected lowers or raises the number by one within the range, shows it and
 * raises onValueChanged; submitting raises onSubmit with the number chosen.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Eltato.UIElements
{
    public class NavigatorInt : Selectable, ISubmitHandler
    {
        [SerializeField] private TMP_Text valueText = null;
        [SerializeField] private UnityEvent<int> onValueChanged = null;
        [SerializeField] private UnityEvent<int> onSubmit = null;

        private Vector2Int range;
        private int value;

        /// <summary>
        /// The range runs from x to y, both included; the start is kept inside it, so the default
        /// starts at the minimum.
        /// </summary>
        public void Init(Vector2Int minMax, int start = 0)
        {
            range = minMax;
            value = Mathf.Clamp(start, range.x, range.y);
            valueText.text = value.ToString();
        }

        public override void OnMove(AxisEventData eventData)
        {
            int step = eventData.moveDir switch
            {
                MoveDirection.Left => -1,
                MoveDirection.Right => 1,
                _ => 0,
            };

            if (step == 0)
            {
                base.OnMove(eventData);
                return;
            }

            int next = Mathf.Clamp(value + step, range.x, range.y);
            if (next == value) return;

            value = next;
            valueText.text = value.ToString();
            onValueChanged.Invoke(value);
        }

        public void OnSubmit(BaseEventData eventData) => onSubmit.Invoke(value);
    }
}
