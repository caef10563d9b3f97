/*
 * Keeps the four gameplay toggles in a GameplayOptionsData that LoadGameSettings loads or creates,
 * that the navigator callbacks edit, and that is written back when the component is disabled. Each
 * navigator shows a two-entry list with disabled at index 0 and enabled at index 1, so a toggle's
 * index maps straight to its bool. Disabling saves the data and raises OnChangeGameplaySettings
 * with the new values. LoadGameSettings must run before that happens, or gameplayData is still
 * null.
 */
using I2.Loc;
using System;
using UnityEngine;
using Eltato.UIElements;
using Eltato.Persistence;

namespace Eltato.UI
{
    public class GameplaySettings : MonoBehaviour
    {
        [SerializeField] Navigator subWeaponComboNavigator = null;
        [SerializeField] Navigator damagePopupNavigator = null;
        [SerializeField] Navigator screenShakeNavigator = null;
        [SerializeField] Navigator gamepadVibrationNavigator = null;

        [Header("Texts")]
        [SerializeField] LocalizedString enabledText = null;
        [SerializeField] LocalizedString disabledText = null;

        /// <summary>
        /// Starts with an empty handler, so invoking it never meets a null delegate even when
        /// nothing subscribes.
        /// </summary>
        public static event Action<GameplayOptionsData> OnChangeGameplaySettings = (x) => { };

        GameplayOptionsData gameplayData;

        /// <summary>
        /// Built fresh on each read so the localized strings are converted in the current language;
        /// the order gives false index 0 and true index 1.
        /// </summary>
        string[] ToggleText => new string[] { disabledText, enabledText };

        void Awake()
        {
            UpdateNavigators();
            // Re-reads the texts on every localize event; OnDestroy removes the handler so the
            // static event keeps no reference to a destroyed component.
            LocalizationManager.OnLocalizeEvent += UpdateNavigators;
        }
        void OnDestroy() => LocalizationManager.OnLocalizeEvent -= UpdateNavigators;

        public void LoadGameSettings()
        {
            if (PersistenceManager.ContainsGlobalFile<GameplayOptionsData>())
                gameplayData = PersistenceManager.LoadGlobalFile<GameplayOptionsData>(null);

            else
            {
                gameplayData = new GameplayOptionsData();
                PersistenceManager.SaveGlobalFile(gameplayData);
            }

            subWeaponComboNavigator.Init(ToggleText, gameplayData.subWeaponCombo ? 1 : 0);
            damagePopupNavigator.Init(ToggleText, gameplayData.damagePopup ? 1 : 0);
            screenShakeNavigator.Init(ToggleText, gameplayData.screenShake ? 1 : 0);
            gamepadVibrationNavigator.Init(ToggleText, gameplayData.gamepadVibration ? 1 : 0);
        }

        void OnDisable()
        {
            PersistenceManager.SaveGlobalFile(gameplayData);
            OnChangeGameplaySettings?.Invoke(gameplayData);
        }

        void UpdateNavigators()
        {
            subWeaponComboNavigator.UpdateTexts(ToggleText);
            damagePopupNavigator.UpdateTexts(ToggleText);
            screenShakeNavigator.UpdateTexts(ToggleText);
            gamepadVibrationNavigator.UpdateTexts(ToggleText);
        }

        public void OnSetSubWeaponCombo(int enabled)
        {
            gameplayData.subWeaponCombo = enabled == 1 ? true : false;
        }

        public void OnSetDamagePopup(int enabled)
        {
            gameplayData.damagePopup = enabled == 1 ? true : false;
        }

        public void OnSetScreenShake(int enabled)
        {
            gameplayData.screenShake = enabled == 1 ? true : false;
        }

        public void OnSetGamepadVibration(int enabled)
        {
            gameplayData.gamepadVibration = enabled == 1 ? true : false;
        }
    }
}
