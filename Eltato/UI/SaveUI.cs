/*
 * Runs the save and load slot panel. Init fills every SaveButton with its slot's stored data and
 * area icon, and OpenSave or OpenLoading sets the mode and focuses the first slot. Each slot
 * selection calls DisplaySlotDetails, which records the current slot index and data; RequestSubmit
 * and RequestDeleteSlot act on these, so a slot must be selected before either is used. Submitting
 * saves the slot, asking first before an overwrite, or in load mode loads a filled slot. Delete
 * asks for confirmation and then clears the slot.
 */
using Cysharp.Threading.Tasks;
using Eltato.Audio;
using Eltato.Inputs;
using Eltato.Shared;
using Eltato.Shared.Enums;
using Eltato.Data;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;
using Eltato.Shared.Attributes;
using Eltato.Persistence;
using Eltato.Player.References;
using UnityEngine.Events;
using Eltato.Shared.ExtensionMethods;
using UnityEngine.EventSystems;

namespace Eltato.UI
{
    public class SaveUI : SerializedMonoBehaviour
    {
        [AddressablesLabelsList]
        [SerializeField] private string itemsLabel = "Item";
        [SerializeField] private UISounds uiSounds;
        [SerializeField] private Animator savedSuccessfully;
        [SerializeField] private SaveButton[] saveButtons;

        [FoldoutGroup("Components")]
        [SerializeField] Localize title;
        [FoldoutGroup("Components")]
        [SerializeField] LocalizedString saveGameText;
        [FoldoutGroup("Components")]
        [SerializeField] LocalizedString loadGameText;
        [FoldoutGroup("Components")]
        [SerializeField, Space] LocalizedString saveSlotText;
        [FoldoutGroup("Components")]
        [SerializeField] LocalizedString overrideQuestionText;
        [FoldoutGroup("Components")]
        [SerializeField] LocalizedString deleteQuestionText;
        [FoldoutGroup("Components")]
        [SerializeField] Image areaIcon;
        [FoldoutGroup("Components")]
        [SerializeField] TextMeshProUGUI currentSlot;
        [FoldoutGroup("Components")]
        [SerializeField] TextMeshProUGUI level;
        [FoldoutGroup("Components")]
        [SerializeField] TextMeshProUGUI gold;
        [FoldoutGroup("Components")]
        [SerializeField] TextMeshProUGUI timePlayed;
        [FoldoutGroup("Components")]
        [SerializeField] TextMeshProUGUI explored;
        [FoldoutGroup("Components")]
        [SerializeField] TextMeshProUGUI date;
        [FoldoutGroup("Components")]
        [SerializeField] TextMeshProUGUI hour;
        [FoldoutGroup("Components")]
        [SerializeField] Sprite emptyArea;
        [FoldoutGroup("Components")]
        [SerializeField] private SoundReference saveGameSound;
        [FoldoutGroup("Components")]
        [SerializeField] private SoundReference loadGameSound;
        [FoldoutGroup("Components")]
        [SerializeField] Dictionary<GameArea, Sprite> areaIcons = new Dictionary<GameArea, Sprite>();
        [FoldoutGroup("Components")]
        [SerializeField] private GameEvent onFadeOutEnd;
        [FoldoutGroup("Components")]
        [SerializeField] private UnityEvent onLoadGame;

        private Action closeCallback;
        private GameSlotData currentSlotData;

        /// <summary>
        /// Null means the selected slot is empty; this drives the save, load and delete choices.
        /// </summary>
        private bool CurrentSlotHasData => currentSlotData != null;
        private int currentSlotIndex;
        private bool saveMode;
        private const string Done = "Done";
        private const string EmptyInfo = "---";

        public void Init()
        {
            // Fire-and-forget: Init returns before the slots are read, and each button shows its
            // data once its own load finishes.
            UniTask.Create(LoadButtons);
        }

        private void Awake()
        {
            onFadeOutEnd += OnFadeOutEnd;
        }

        private void OnDestroy()
        {
            onFadeOutEnd -= OnFadeOutEnd;
        }

        private async UniTask LoadButtons()
        {
            // Slots are read one after another, and button i always maps to persistence slot i.
            for (int i = 0; i < saveButtons.Length; i++)
            {
                saveButtons[i].Init(this, i);

                GameSlotData data = await PersistenceManager.LoadDataFromSlotAsync<GameSlotData>(i);
                // An empty slot gets the emptyArea sprite and null data.
                Sprite icon = data == null ? emptyArea : areaIcons[data.gameArea];

                saveButtons[i].LoadButton(data, icon);
            }
        }

        private void OnFadeOutEnd()
        {
            gameObject.SetActive(false);
        }

        public void OpenLoading(Action onClose)
        {
            title.SetTerm(loadGameText.mTerm);
            // Clearing the selection first makes the Select in OpenPanel a real change, even if
            // the first slot was already selected.
            EventSystem.current.SetSelectedGameObject(null);

            saveMode = false;
            OpenPanel(onClose);
        }

        public void OpenSave(Action onClose)
        {
            title.SetTerm(saveGameText.mTerm);
            EventSystem.current.SetSelectedGameObject(null);

            saveMode = true;
            OpenPanel(onClose);
        }

        private void OpenPanel(Action onClose)
        {
            gameObject.SetActive(true);
            // CloseSaveUI invokes this stored callback, so the panel must be opened through
            // OpenSave or OpenLoading first.
            closeCallback = onClose;
            saveButtons[0].Select();
        }

        public void CloseSaveUI()
        {
            gameObject.SetActive(false);
            closeCallback();
        }

        public void DisplaySlotDetails(GameSlotData gameSlotData, int slotIndex)
        {
            currentSlotData = gameSlotData;
            currentSlotIndex = slotIndex;
            // The index is zero-based, so slot 0 is shown after the label as 1.
            currentSlot.text = $"{saveSlotText} {slotIndex + 1}";

            if (gameSlotData == null)
            {
                areaIcon.sprite = emptyArea;
                level.text = EmptyInfo;
                gold.text = EmptyInfo;
                timePlayed.text = EmptyInfo;
                explored.text = EmptyInfo;
                date.text = EmptyInfo;
                hour.text = EmptyInfo;
            }
            else
            {
                areaIcon.sprite = areaIcons[gameSlotData.gameArea];
                level.text = gameSlotData.playerStatus.level.ToString();
                gold.text = gameSlotData.playerInventory.Gold.ToString();
                timePlayed.text = gameSlotData.timePlayed.FormatToHours();
                // Two decimals: a rate of 42.5 reads as 42.50%.
                explored.text = gameSlotData.explorationRate.ToString("0.00") + "%";
                date.text = gameSlotData.lastTimePlayed.FormatToDate();
                hour.text = gameSlotData.lastTimePlayed.FormatToTime();
            }
        }

        public void RequestSubmit()
        {
            // Save mode always plays the submit sound; load mode plays it only when the slot has
            // data.
            if (saveMode)
            {
                uiSounds.OnSubmit(null);

                if (!CurrentSlotHasData)
                {
                    UniTask.Create(SaveSlot);
                }
                else
                {
                    // A filled slot is overwritten only after confirmation; declining puts focus
                    // back on the same slot button.
                    UIManager.BigPopup.RequestQuestion(overrideQuestionText, (confirmed) =>
                    {
                        if (confirmed)
                            UniTask.Create(SaveSlot);
                        else
                            saveButtons[currentSlotIndex].Select();
                    }, false);
                }
            }
            else
            {
                // Submitting an empty slot in load mode does nothing, not even a sound.
                if (CurrentSlotHasData)
                {
                    uiSounds.OnSubmit(null);
                    UniTask.Create(LoadSlotAsync);
                }
            }
        }

        private async UniTask SaveSlot()
        {
            // The indicator is shown before the save is awaited, so it stays visible while the
            // save is written.
            savedSuccessfully.gameObject.SetActive(true);

            await PersistenceManager.SaveSlotAsync(currentSlotIndex);
            // Reading the slot back after saving refreshes its button and details from what was
            // just stored.
            GameSlotData data = await PersistenceManager.LoadDataFromSlotAsync<GameSlotData>(currentSlotIndex);
            saveButtons[currentSlotIndex].LoadButton(data, areaIcons[data.gameArea]);

            saveGameSound.PlaySound(null);
            savedSuccessfully.Play(Done);
            DisplaySlotDetails(data, currentSlotIndex);
            // No slot has focus until OnSaveSuccessfullyEnd selects the saved slot again.
            EventSystem.current.SetSelectedGameObject(null);
        }

        private async UniTask LoadSlotAsync()
        {
            loadGameSound.PlaySound(null);
            // onLoadGame fires only after the load has completed.
            await PersistenceManager.LoadSlotAsync(currentSlotIndex);
            onLoadGame.Invoke();
        }

        public void RequestDeleteSlot()
        {
            // Empty slots can't be deleted, and no sound plays for them.
            if (!CurrentSlotHasData)
                return;

            uiSounds.OnPlaySubmit();
            UIManager.BigPopup.RequestQuestion(deleteQuestionText, (confirmed) =>
            {
                if (confirmed)
                {
                    PersistenceManager.ClearSlot(currentSlotIndex);
                    // The button is reset to the empty look and null data.
                    saveButtons[currentSlotIndex].LoadButton(null, emptyArea);
                }

                // Focus goes back to the slot whether or not the deletion was confirmed.
                saveButtons[currentSlotIndex].Select();
            }, false);
        }

        public void OnSaveSuccessfullyEnd()
        {
            saveButtons[currentSlotIndex].Select();
        }
    }
}
