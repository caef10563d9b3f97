/*
 * Shows its animated text on enable. Once OnStartCounting is called, it fades the text out after
 * the configured popup duration, unless OnStopCounting cancels the countdown first.
 */
using UnityEngine;
using Febucci.UI;
using Eltato.Data;

namespace Eltato.UI.Gameplay
{
    public class DialoguePopup : MonoBehaviour
    {
        [SerializeField] private TextAnimatorPlayer textAnimatorPlayer = null;

        private float TextDisappearWaitTime => GameSettings.UI.DialoguePopupDuration;

        private float counter = 0f;
        private bool counting = false;

        private void OnEnable()
        {
            textAnimatorPlayer.StartShowingText(true);
        }

        /// <summary>
        /// Uses scaled deltaTime, so the countdown pauses while timeScale is 0. counting is cleared
        /// when time is up, so the disappear call fires once per OnStartCounting.
        /// </summary>
        private void Update()
        {
            if (!counting) return;

            counter += Time.deltaTime;

            if (counter > TextDisappearWaitTime)
            {
                counting = false;
                textAnimatorPlayer.StartDisappearingText();
            }
        }

        public void OnStartCounting()
        {
            counter = 0f;
            counting = true;
        }

        public void OnStopCounting()
        {
            counter = 0f;
            counting = false;
        }
    }
}
