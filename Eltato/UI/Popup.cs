/*
 * Confirmation popup: a question with confirm and deny buttons, and a price when asked with one.
 * A request fills the texts, shows the popup and selects the starting button at the end of the
 * frame. The first button pressed hides the popup and gives its answer to the request's callback,
 * once: true for confirm, false for deny.
 */
using System;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Eltato.Shared.ExtensionMethods;

namespace Eltato.UI
{
    public class Popup : MonoBehaviour
    {
        [SerializeField] private TMP_Text question = null;
        [SerializeField] private TMP_Text confirmText = null;
        [SerializeField] private TMP_Text denyText = null;
        [SerializeField] private Button confirmButton = null;
        [SerializeField] private Button denyButton = null;

        [Header("Price")]
        [SerializeField] private GameObject priceBox = null;
        [SerializeField] private TMP_Text price = null;

        [Header("Texts")]
        [SerializeField] private LocalizedString defaultConfirm = null;
        [SerializeField] private LocalizedString defaultDeny = null;

        /// <summary>
        /// The callback of the open request; null once answered.
        /// </summary>
        private Action<bool> answer;

        private void Awake()
        {
            confirmButton.onClick.AddListener(() => Answer(true));
            denyButton.onClick.AddListener(() => Answer(false));
        }

        public void RequestQuestion(LocalizedString question, Action<bool> answer, bool startConfirming = true)
        {
            RequestQuestion(new PopupRequest
            {
                title = question,
                confirm = defaultConfirm,
                deny = defaultDeny,
                callback = answer,
                startConfirming = startConfirming
            });
        }

        public void RequestPriceQuestion(LocalizedString question, Action<bool> answer, int price, bool startConfirming)
        {
            RequestQuestion(question, answer, startConfirming);
            this.price.text = price.ToString();
            priceBox.SetActive(true);
        }

        public void RequestQuestion(PopupRequest request)
        {
            answer = request.callback;
            question.text = request.title;
            confirmText.text = request.confirm;
            denyText.text = request.deny;
            priceBox.SetActive(false);

            // Shown before the selection, which runs as a coroutine of this object.
            gameObject.SetActive(true);
            this.SelectWithDelay(request.startConfirming ? confirmButton : denyButton);
        }

        private void Answer(bool confirmed)
        {
            if (answer == null)
                return;

            // Hidden before the callback runs, so a callback may open the popup again.
            Action<bool> callback = answer;
            answer = null;
            gameObject.SetActive(false);
            callback(confirmed);
        }
    }
}
