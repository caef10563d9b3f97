/*
 * Scene singleton that exposes the popups, settings, save screen and cutscene manager through
 * static properties read from the instance. On Awake it initialises the save screen and settings
 * and listens for the extra UI button, passing each press to the currently selected object.
 */
using UnityEngine;
using Eltato.Shared;
using Eltato.Inputs;
using UnityEngine.EventSystems;

namespace Eltato.UI
{
    public class UIManager : Singleton<UIManager>
    {
        [SerializeField] Popup bigPopup = null;
        [SerializeField] Popup smallPopup = null;
        [SerializeField] FullPopup fullPopup = null;
        [SerializeField] Settings settings = null;
        [SerializeField] SaveUI saveUI = null;
        [SerializeField] CutsceneManager cutsceneManager = null;

        public static Popup BigPopup => Instance.bigPopup;
        public static Popup SmallPopup => Instance.smallPopup;
        public static FullPopup FullPopup => Instance.fullPopup;
        public static Settings Settings => Instance.settings;
        public static SaveUI SaveUI => Instance.saveUI;
        public static CutsceneManager CutsceneManager => Instance.cutsceneManager;

        UIInputs uIInputs;
        protected override void Awake()
        {
            base.Awake();

            saveUI.Init();
            settings.Init();

            uIInputs = new UIInputs(true);

            uIInputs.OnExtra += OnExtraButton;
        }

        void OnDestroy()
        {
            // Releases the input wrapper created in Awake.
            uIInputs.Dispose();
        }

        void OnExtraButton()
        {
            // Nothing happens when no object is selected or when the selected object has no
            // IExtraButtonHandler component, such as a CustomEventTrigger.
            GameObject currentButton = EventSystem.current.currentSelectedGameObject;

            if (currentButton != null &&
                currentButton.TryGetComponent<IExtraButtonHandler>(out var handler))
            {
                handler.OnExtraButton();
            }
        }
    }
}
