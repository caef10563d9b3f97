/*
 * Shows the level map as a pannable, zoomable view. Movement input scrolls the map drawer every
 * frame, the extra input toggles between the default and maximum zoom, and the weapon-switch input
 * recenters on the current level. Each position change passes through ClampMovement, keeping the
 * map within half the panel's size of this screen's position. Opening the screen resets the zoom,
 * recenters the map and prints the exploration rate, and submit or cancel plays a sound and closes
 * the screen at frame end.
 */
using System.Collections;
using Eltato.Data;
using Eltato.Inputs;
using Eltato.Level;
using Eltato.Level.Map;
using Eltato.Shared.ExtensionMethods;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace Eltato.UI.Gameplay
{
    public class MapScreen : MonoBehaviour
    {
        [SerializeField] private MapDrawer mapDrawer;
        [SerializeField] private UISounds uiSounds;
        [SerializeField] private RectTransform mapClampArea;
        [SerializeField] private RectTransform mapPanel;

        [SerializeField] private TextMeshProUGUI explorationRate;
        
        [SerializeField] private UnityEvent onCloseScreen;
       

        private static MapSettings MapSettings => GameSettings.Map;

        private UIInputs inputs;
        private bool zoomIsActive;

        private void Awake()
        {
            inputs = new UIInputs(active: false);
            
            inputs.OnSubmitPressed += OnSubmit;
            inputs.OnCancel += OnCancel;
            inputs.OnExtra += ToggleZoom;
            inputs.OnSwitchWeapon += CentralizeMap;
        }

        private void OnEnable()
        {
            inputs.SetActive();
            // Each opening resets to the default zoom, together with the zoomIsActive flag.
            zoomIsActive = false;
            mapDrawer.SetScale(MapSettings.DefaultZoomScale);
            CentralizeMap();

            // Two decimal places, so a rate of 42.5 reads "42.50%".
            explorationRate.text = $"{MapManager.GetExplorationRate():0.00}%";
        }

        private void OnDisable()
        {
            inputs.SetActive(false);
        }

        private void OnDestroy()
        {
            inputs.Dispose();
        }

        // ReSharper disable once UnusedMember.Local
        private void LateUpdate()
        {
            // Negated so the map moves opposite to the input direction.
            Vector2 moveDirection = -inputs.Direction;
            
            if (moveDirection != Vector2.zero)
            {
                // Unscaled delta time keeps panning working while Time.timeScale is 0; MoveSpeed 5
                // at 0.016 s per frame gives 5 × 0.016 × 100 = 8 units.
                float moveSpeed = MapSettings.MoveSpeed * Time.unscaledDeltaTime * 100;

                Vector3 newPosition = mapDrawer.Position + moveDirection * moveSpeed;

                newPosition = ClampMovement(newPosition);

                mapDrawer.Position = newPosition;
            }
        }

        private void CentralizeMap()
        {
            mapDrawer.CentralizeMap(LevelManager.CurrentIndex);
            mapDrawer.Position = ClampMovement(mapDrawer.Position);
        }

        /// <summary>
        /// Limits each axis to origin plus or minus half the panel size from GetRealSize: with
        /// origin x 0 and a panel 1000 wide, x 600 becomes 500 and x -700 becomes -500.
        /// </summary>
        private Vector3 ClampMovement(Vector3 newPosition)
        {
            Vector2 offset = mapPanel.GetRealSize() * 0.5f;
            var corners = mapClampArea.GetWorldCorners();
            Vector2 origin = transform.position;

            if (newPosition.x - offset.x >= origin.x)
            {
                newPosition.x = origin.x + offset.x;
            }

            if (newPosition.x + offset.x <= origin.x)
            {
                newPosition.x = origin.x - offset.x;
            }

            if (newPosition.y - offset.y >= origin.y)
            {
                newPosition.y = origin.y + offset.y;
            }

            if (newPosition.y + offset.y <= origin.y)
            {
                newPosition.y = origin.y - offset.y;
            }

            return newPosition;
        }

        /// <summary>
        /// Re-clamps at once after the scale change instead of waiting for the next movement input.
        /// </summary>
        private void ToggleZoom()
        {
            zoomIsActive = !zoomIsActive;
            mapDrawer.SetScale(zoomIsActive ? MapSettings.MaxZoomScale : MapSettings.DefaultZoomScale);
            mapDrawer.Position = ClampMovement(mapDrawer.Position);
        }

        private void OnSubmit()
        {
            uiSounds.OnSubmit();
            StartCoroutine(InputDelay());
        }

        private void OnCancel()
        {
            uiSounds.OnCancel();
            StartCoroutine(InputDelay());
        }

        /// <summary>
        /// onCloseScreen fires after WaitForEndOfFrame, so listeners run at frame end rather than
        /// inside the input callback.
        /// </summary>
        private IEnumerator InputDelay()
        {
            yield return new WaitForEndOfFrame();
            onCloseScreen.Invoke();
        }
    }
}
