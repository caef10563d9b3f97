/*
 * Runs every frame while the arena is active, writing the task's elapsed time to the blackboard
 * and to a timer text, and turning on the "unavailable" markers as the gold and silver time limits
 * pass. OnExecute hides both markers at the start of each run.
 */
using Eltato.Data;
using Eltato.Shared.ExtensionMethods;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using TMPro;
using UnityEngine;
using HeaderAttribute = ParadoxNotion.Design.HeaderAttribute;

namespace Eltato.NodeCanvas.UI
{
    [Category("Eltato/Rituals/Arena")]
    [Description("Please describe what this ActionTask does.")]
    public class UpdateArenaUI : ActionTask
    {
        [Header("References")]
        [RequiredField] public BBParameter<TextMeshProUGUI> timer;
        [RequiredField] public BBParameter<GameObject> goldKeyUnavailable;
        [RequiredField] public BBParameter<GameObject> silverKeyUnavailable;

        [Header("Out")]
        public BBParameter<float> arenaTime;

        private float GoldTime => Settings.GoldTime;
        private float SilverTime => Settings.SilverTime;
        
        private ArenaSettings Settings => GameSettings.Areas.FloatLands.Arena;

        
        protected override void OnExecute()
        {
            goldKeyUnavailable.value.SetActive(false);
            silverKeyUnavailable.value.SetActive(false);
        }

        protected override void OnUpdate()
        {
            // elapsedTime counts from the start of this run, so the arena time restarts at 0
            // whenever the task runs again.
            arenaTime.value = elapsedTime;
            timer.value.text = elapsedTime.FormatToStopwatch();
            UpdateImages();
        }
        
        /// <summary>
        /// Silver is checked only once the gold marker is already on, so at most one marker
        /// switches on per frame.
        /// </summary>
        private void UpdateImages()
        {
            if (!goldKeyUnavailable.value.activeSelf)
            {
                if (elapsedTime > GoldTime)
                {
                    goldKeyUnavailable.value.SetActive(true);
                }
            }
            else if (!silverKeyUnavailable.value.activeSelf)
            {
                if (elapsedTime > SilverTime)
                {
                    silverKeyUnavailable.value.SetActive(true);
                }
            }
        }
    }
}
