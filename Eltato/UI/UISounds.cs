/*
 * The menus' submit, cancel and select sounds. Screens play them through the OnPlay methods, and
 * the event system through the handlers, when the object holding this component is submitted,
 * cancelled or selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Eltato.Audio;

namespace Eltato.UI
{
    public class UISounds : MonoBehaviour, ISubmitHandler, ICancelHandler, ISelectHandler
    {
        [SerializeField] private SoundReference submitSound = null;
        [SerializeField] private SoundReference cancelSound = null;
        [SerializeField] private SoundReference selectSound = null;

        public void OnPlaySubmit() => submitSound.PlaySound();
        public void OnPlayCancel() => cancelSound.PlaySound();
        public void OnPlaySelect() => selectSound.PlaySound();

        public void OnSubmit(BaseEventData eventData = null) => OnPlaySubmit();
        public void OnCancel(BaseEventData eventData = null) => OnPlayCancel();
        public void OnSelect(BaseEventData eventData = null) => OnPlaySelect();
    }
}
