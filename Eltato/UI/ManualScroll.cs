/*
 * Scrolls a ScrollRect's content from scroll input while the component is enabled, at a speed
 * taken from the UI settings for keyboard or gamepad.
 */
using UnityEngine;
using UnityEngine.UI;
using Eltato.Inputs;
using Eltato.Data;

namespace Eltato.UI
{
    public class ManualScroll : MonoBehaviour
    {
        #region Properties | Events

        [SerializeField] ScrollRect scrollRect = null;
        ScrollInput scrollInputs;

        float direction;
        # endregion

        #region Accessors
        static UISettings Settings => GameSettings.UI;

        static bool IsUsingKeyboard => InputManager.CurrentDevice == DeviceController.Keyboard;

        static float ScrollSpeed => IsUsingKeyboard ? Settings.KeyboardManualScrollSpeed : Settings.GamepadManualScrollSpeed;
        #endregion

        void Awake()
        {
            scrollInputs = new ScrollInput(true);
            scrollInputs.onMove += OnMove;
        }

        void OnEnable() => scrollInputs.SetActive(true);
        void OnDisable() => scrollInputs.SetActive(false);
        void OnDestroy() => scrollInputs.Dispose();

        // Input Callbacks
        void OnMove(float value)
        {
            // Only the sign of the input is kept, so the speed depends on the device setting and
            // not on stick tilt.
            direction = value > 0 ? 1 : value < 0 ? -1 : 0;
        }
        // Input Callbacks

        void Update()
        {
            // Unscaled time keeps scrolling even when Time.timeScale is zero; for example,
            // direction 1, speed 500 and a 0.02 second frame move the content 10 units down.
            float step = direction * ScrollSpeed * Time.unscaledDeltaTime;

            RectTransform content = scrollRect.content;
            content.localPosition += Vector3.down * step;
        }
    }
}
