/*
 * Character creation screen that lays out three rows of buttons, for appearance, skin colour and
 * hair colour, and previews the choice on an image with its own material and animator. Moving left
 * or right on a row applies that option at once, and moving up or down changes row and returns to
 * the option stored for it. Submitting asks for confirmation through the big popup. A yes passes
 * the three indices to PlayerReference.SetCharacteristic, calls PersistenceManager.NewSlot and
 * raises onNewGame.
 */
using Eltato.Data;
using Eltato.Inputs;
using Eltato.ObjectPooling;
using Eltato.Persistence;
using Eltato.Player.References;
using Eltato.Shared;
using I2.Loc;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Eltato.UI
{
    public class CharacterCreationScreen : MonoBehaviour
    {
        PlayerVisualSettings PlayerSettings => GameSettings.Player.Visual;
        PlayerAppearence[] Appearences => PlayerSettings.Appearences;
        TwoColor[] SkinColors => PlayerSettings.SkinColors;
        TwoColor[] HairColors => PlayerSettings.HairColors;
        [SerializeField] LocalizedString submitQuestion = null;

        [SerializeField] Image previewImage = null;
        [SerializeField] Animator previewAnimator = null;
        [SerializeField] UISounds uiSounds = null;

        [Header("Containers")]
        [SerializeField] Animator appearenceDisplay = null;
        [SerializeField] Transform appearenceContainer = null;
        [SerializeField] Animator skinDisplay = null;
        [SerializeField] Transform skinContainer = null;
        [SerializeField] Animator hairDisplay = null;
        [SerializeField] Transform hairContainer = null;

        [Header("Prefabs")]
        [SerializeField] CharacterCreationButton customizationBtnPrefab = null;

        [Header("Events")]
        [SerializeField] UnityEvent onCloseScreen = null;
        [SerializeField] UnityEvent onNewGame = null;

        /// <summary>
        /// The shader property IDs are looked up once, so each colour update avoids a string
        /// lookup.
        /// </summary>
        readonly int SkinPrimaryID = Shader.PropertyToID("_Skin_Color_Primary");
        readonly int SkinSecondaryID = Shader.PropertyToID("_Skin_Color_Secondary");
        readonly int HairPrimaryID = Shader.PropertyToID("_Hair_Color_Primary");
        readonly int HairSecondaryID = Shader.PropertyToID("_Hair_Color_Secondary");

        int appearenceIndex = 0;
        int skinIndex = 0;
        int hairIndex = 0;

        /// <summary>
        /// Row index 2 holds the appearance buttons, 1 the skin buttons and 0 the hair buttons, so
        /// moving up raises the row number.
        /// </summary>
        CharacterCreationButton[][] allButtons = new CharacterCreationButton[3][];
        /// <summary>
        /// x is the column and y the row; the start (0, 2) is the first appearance button.
        /// </summary>
        Vector2Int currentBtn = new Vector2Int(0, 2);

        UIInputs uiInputs;

        Animator currentDisplay;

        /// <summary>
        /// Animator state names played on the row displays.
        /// </summary>
        const string Selected = nameof(Selected);
        const string Deselected = nameof(Deselected);

        void Awake()
        {
            // The material is copied so that colour changes affect only this preview and not the
            // shared asset.
            previewImage.material = Instantiate(previewImage.material);

            uiInputs = new UIInputs(true);

            uiInputs.OnMove += OnMove;
            uiInputs.OnSubmitPressed += OnSubmit;
            uiInputs.OnCancel += OnCancel;

            // The buttons must exist before the Set calls, which index allButtons. Each list needs
            // at least one entry, or index 0 is out of range.
            CreateButtons();

            SetAppearence(0);
            SetSkinColor(0);
            SetHairColor(0);

            // The starting display matches the starting row, so the first selection plays no
            // Deselected.
            currentDisplay = appearenceDisplay;
        }

        void CreateButtons()
        {
            allButtons[2] = new CharacterCreationButton[Appearences.Length];
            allButtons[1] = new CharacterCreationButton[SkinColors.Length];
            allButtons[0] = new CharacterCreationButton[HairColors.Length];

            for (int i = 0; i < Appearences.Length; i++)
            {
                var btn = customizationBtnPrefab.SpawnPooledObject(appearenceContainer);
                allButtons[2][i] = btn;

                // Appearance fills start hidden and SetAppearence shows only the chosen one, while
                // skin and hair fills always show their primary colour.
                btn.SetFillColor(Appearences[i].uiFillColor, false);
            }

            for (int i = 0; i < SkinColors.Length; i++)
            {
                var btn = customizationBtnPrefab.SpawnPooledObject(skinContainer);
                allButtons[1][i] = btn;

                btn.SetFillColor(SkinColors[i].primary);
            }

            for (int i = 0; i < HairColors.Length; i++)
            {
                var btn = customizationBtnPrefab.SpawnPooledObject(hairContainer);
                allButtons[0][i] = btn;

                btn.SetFillColor(HairColors[i].primary);
            }
        }

        void OnDestroy() => uiInputs.Dispose();

        public void OnEnable()
        {
            // Awake runs before this on the same object, so uiInputs and the buttons already
            // exist.
            uiInputs.SetActive(true);
            SelectCurrentButton();
        }

        void OnDisable() => uiInputs.SetActive(false);

        void SelectCurrentButton()
        {
            allButtons[currentBtn.y][currentBtn.x].Select();

            var display = currentBtn.y switch
            {
                2 => appearenceDisplay,
                1 => skinDisplay,
                0 => hairDisplay,
                _ => throw new InvalidOperationException(),
            };
            // On a row change, the old display plays Deselected before the new one plays Selected;
            // on the same row, Selected is simply replayed.
            if (display != currentDisplay)
            {
                currentDisplay.Play(Deselected);
                currentDisplay = display;
            }
            currentDisplay.Play(Selected);
        }

        #region Callbacks
        void OnSubmit()
        {
            uiSounds.OnPlaySubmit();
            // Input is paused while the popup is open, so moves cannot change the choice behind
            // it.
            uiInputs.SetActive(false);

            UIManager.BigPopup.RequestQuestion(submitQuestion, OnPopupAnswer);
        }

        void OnPopupAnswer(bool result)
        {
            // A no restores focus and input; a yes leaves input off while the new game starts.
            if (!result)
            {
                SelectCurrentButton();
                uiInputs.SetActive(true);
            }
            else
            {
                PlayerReference.SetCharacteristic(new PlayerCharacteristicData(appearenceIndex, skinIndex, hairIndex));

                PersistenceManager.NewSlot();
                onNewGame.Invoke();
            }
        }

        void OnCancel()
        {
            uiSounds.OnPlayCancel();
            onCloseScreen.Invoke();
        }

        void OnMove(Vector2 direction)
        {
            // Horizontal input wins, so a diagonal with any x component never changes rows. At
            // either end of a row nothing changes, but the current button is still reselected.
            if (direction.x < 0)
            {
                if (currentBtn.x > 0)
                {
                    currentBtn.x--;
                    SetRowIndex();
                }
            }
            else if (direction.x > 0)
            {
                if (currentBtn.x < allButtons[currentBtn.y].Length - 1)
                {
                    currentBtn.x++;
                    SetRowIndex();
                }
            }

            else if (direction.y > 0)
            {
                // Up raises y toward the appearance row at index 2.
                if (currentBtn.y < 2)
                {
                    currentBtn.y++;
                    UpdateColPosition();
                }
            }
            else if (direction.y < 0)
            {
                if (currentBtn.y > 0)
                {
                    currentBtn.y--;
                    UpdateColPosition();
                }
            }

            SelectCurrentButton();
        }

        void UpdateColPosition()
        {
            uiSounds.OnPlaySelect();
            // Returning to a row lands on the option already chosen there; for example, leaving
            // skin column 3 for the appearance row with appearenceIndex 1 puts x at 1.
            currentBtn.x = currentBtn.y switch
            {
                2 => appearenceIndex,
                1 => skinIndex,
                0 => hairIndex,
                _ => throw new InvalidOperationException()
            };
        }

        void SetRowIndex()
        {
            uiSounds.OnPlaySelect();

            // The column becomes the chosen value for the row, so browsing and choosing are the
            // same move.
            switch (currentBtn.y)
            {
                case 2:
                    SetAppearence(currentBtn.x);
                    break;

                case 1:
                    SetSkinColor(currentBtn.x);
                    break;

                case 0:
                    SetHairColor(currentBtn.x);
                    break;
            }
        }
        #endregion

        void SetAppearence(int index)
        {
            // Clears the previous fill before the new index is stored, so only one appearance fill
            // is visible; in Awake, index 0 is cleared and then shown again.
            allButtons[2][appearenceIndex].SetActiveFill(false);
            appearenceIndex = index;
            allButtons[2][appearenceIndex].SetActiveFill(true);
            previewAnimator.runtimeAnimatorController = Appearences[appearenceIndex].uiAnimator;
        }

        void SetSkinColor(int index)
        {
            // Each skin and hair entry sets a primary and a secondary shader colour on the preview
            // material.
            skinIndex = index;
            previewImage.material.SetColor(SkinPrimaryID, SkinColors[skinIndex].primary);
            previewImage.material.SetColor(SkinSecondaryID, SkinColors[skinIndex].secondary);
        }

        void SetHairColor(int index)
        {
            hairIndex = index;
            previewImage.material.SetColor(HairPrimaryID, HairColors[hairIndex].primary);
            previewImage.material.SetColor(HairSecondaryID, HairColors[hairIndex].secondary);
        }
    }
}
