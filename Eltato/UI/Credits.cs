/*
 * Plays the credits timeline and restarts it each time it stops, until submit or cancel closes it
 * with the matching sound. UI input is live only while the object is enabled.
 */
using Eltato.Inputs;
using System.Collections;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Events;

namespace Eltato.UI
{
    public class Credits : MonoBehaviour
    {
        [SerializeField] private PlayableDirector director;
        [SerializeField] private UISounds uiSounds;
        [SerializeField] private UnityEvent onClose;

        private UIInputs uiInputs;

        private void Awake()
        {
            uiInputs = new UIInputs(true);
            uiInputs.OnSubmitPressed += OnSubmit;
            uiInputs.OnCancel += OnCancel;
        }

        private void OnEnable()
        {
            uiInputs.SetActive(true);
        }

        private void OnDisable()
        {
            uiInputs.SetActive(false);
        }

        private void OnDestroy()
        {
            uiInputs.Dispose();
        }

        public void OpenCredits()
        {
            director.Play();
            // Repeat restarts playback on every stop, which makes the credits loop.
            director.stopped += Repeat;
        }

        private void Repeat(PlayableDirector pd)
        {
            director.Play();
        }

        private void OnSubmit()
        {
            uiSounds.OnPlaySubmit();
            CloseCredits();
        }

        private void OnCancel()
        {
            uiSounds.OnPlayCancel();
            CloseCredits();
        }

        private void CloseCredits()
        {
            // Unsubscribing first keeps the timeline from restarting once it stops.
            director.stopped -= Repeat;
            StartCoroutine(CloseInSeconds());
        }

        private IEnumerator CloseInSeconds()
        {
            // onClose runs after a 0.01 s wait rather than inside the input callback.
            yield return new WaitForSeconds(.01f);
            onClose?.Invoke();
        }
    }
}
