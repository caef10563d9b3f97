/*
 * A selectable row of options shown one at a time, such as a setting's values. Moving left or right
 * while it is selected goes to the previous or next option, wrapping at the ends, shows it and
 * raises onValueChanged with its index; up and down navigate as any selectable does.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Eltato.UIElements
{
    public class Navigator : Selectable
    {
        [SerializeField] private TMP_Text optionText = null;
        [SerializeField] private UnityEvent<int> onValueChanged = null;

        private string[] options = new string[0];
        private int index;

        /// <summary>
        /// Shows the option at index without raising onValueChanged, as it is the stored value.
        /// </summary>
        public void Init(string[] options, int index)
        {
            this.index = index;
            UpdateTexts(options);
        }

        /// <summary>
        /// Replaces the options' texts, for example in a new language, keeping the index.
        /// </summary>
        public void UpdateTexts(string[] options)
        {
            this.options = options;
            optionText.text = options[index];
        }

        public override void OnMove(AxisEventData eventData)
        {
            int step = eventData.moveDir switch
            {
                MoveDirection.Left => -1,
                MoveDirection.Right => 1,
                _ => 0,
            };

            if (step == 0 || options.Length == 0)
            {
                base.OnMove(eventData);
                return;
            }

            index = (index + step + options.Length) % options.Length;
            optionText.text = options[index];
            onValueChanged.Invoke(index);
        }
    }
}
