/*
 * Shows a collected item's name, description, icon and relic power, and locks player input until
 * the popup is dismissed. RequestMessage fills the popup and fades it in. OnFadeInEnd then enables
 * submit, so it can't be pressed mid-fade. OnSubmit fades the popup out, and OnFadeOutEnd raises
 * OnClose, hides the popup and restores player input.
 */
using Eltato.Shared;
using Eltato.Audio;
using Eltato.Data;
using Eltato.Inputs;
using Eltato.Player.References;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

namespace Eltato.UI
{
    public class FullPopup : MonoBehaviour
    {
        [SerializeField] TMP_Text title;
        [SerializeField] TMP_Text description;
        [SerializeField] TMP_Text relicPower;
        [SerializeField] Image icon;
        [SerializeField] Animator animator;
        [SerializeField] SoundReference submitSFX;
        [SerializeField] SoundReference collectItemSFX;
        [SerializeField] SoundReference collectItemDelaySFX;

        private const string FadeIn = "FadeIn";
        private const string FadeOut = "FadeOut";
        private UIInputs uiInput;

        /// <summary>
        /// Starts with an empty handler, so OnClose() never throws when nobody has subscribed.
        /// </summary>
        public event Action OnClose = () => { };

        private void Awake()
        {
            uiInput = new UIInputs(false);
            uiInput.OnSubmitPressed += OnSubmit;
        }

        private void OnDestroy()
        {
            uiInput.Dispose();
        }

        public void RequestMessage(ItemData item)
        {
            title.text = item.ItemName;
            description.text = item.Description;
            icon.sprite = item.MenuSprite;
            // Non-relic items blank this field, so a previous relic's power isn't left showing.
            relicPower.text = item is RelicItemData relic ? relic.RelicPower : string.Empty;

            collectItemDelaySFX.PlaySound(null);
            gameObject.SetActive(true);
            animator.Play(FadeIn);
            // The popup itself is passed here and again in OnFadeOutEnd, when input is restored.
            PlayerReference.SetActivePlayerInput(false, this);
        }

        /// <summary>
        /// Animation Event
        /// </summary>
        public void CollectItemSFX()
        {
            collectItemSFX.PlaySound(null);
        }

        public void RequestMessage(LocalizedString title, LocalizedString description, Sprite icon)
        {
        }

        public void OnFadeInEnd()
        {
            uiInput.SetActive(true);
        }

        private void OnSubmit()
        {
            // Turning input off first keeps further submits from restarting the fade or repeating
            // the sound.
            uiInput.SetActive(false);
            animator.Play(FadeOut);
            submitSFX.PlaySound(null);
        }

        public void OnFadeOutEnd()
        {
            OnClose();
            gameObject.SetActive(false);
            PlayerReference.SetActivePlayerInput(true, this);
        }
    }
}
