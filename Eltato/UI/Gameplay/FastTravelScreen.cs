/*
 * Pauses the game and lets the player pick a discovered save point on the map to travel to.
 * Directional input moves the selection to the nearest save point inside an angle around the
 * direction; if there is none, any point on that side qualifies. LateUpdate pans the map toward
 * the selection using unscaled time, since the game is paused. Submitting a different point passes
 * its address to onConfirmNewArea; submitting the player's own point, or cancelling, resumes time
 * and returns at the end of the frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using TMPro;
using I2.Loc;
using Eltato.Audio;
using Eltato.Data;
using Eltato.Inputs;
using Eltato.Level;
using Eltato.Level.Map;

namespace Eltato.UI.Gameplay
{
    public class FastTravelScreen : MonoBehaviour
    {
        private RectTransform MapPivot => mapDrawer.transform as RectTransform;
        private static MapSettings MapSettings => GameSettings.Map;

        [SerializeField] private UISounds uiSounds = null;
        [SerializeField] private MapDrawer mapDrawer = null;
        [SerializeField] private TMP_Text roomNameText = null;
        [SerializeField] private UnityEvent onReturn = null;
        [SerializeField, Tooltip("Arg: Address")] private UnityEvent<string> onConfirmNewArea = null;

        private List<SlotIndex> discoveredSavePoints = null;

        private UIInputs inputs = null;

        private Vector3 currentPosition = Vector3.zero;
        /// <summary>
        /// Starting selection; submit compares selectedIndex with it to choose between travelling
        /// and returning.
        /// </summary>
        private int currentPlayerIndex = 0;
        private int selectedIndex = 0;

        /// <summary>
        /// Cosine of MaxNavigationAngle: 45° gives about 0.707, so for a unit-length direction a
        /// point counts when its offset lies within 45° either side of it.
        /// </summary>
        private float navigationDotOffset = 0.0f;

        #region Unity Callbacks

        private void Awake()
        {
            // Computed once here, so later changes to MaxNavigationAngle are not picked up.
            RecalculateNavigationAngle();

            inputs = new UIInputs(false);
            inputs.OnSubmitPressed += OnSubmit;
            inputs.OnCancel += OnCancel;
            inputs.OnMove += OnMove;

            mapDrawer.SetScale(MapSettings.DefaultZoomScale);
        }

        private void OnEnable()
        {
            // Time is frozen while the screen is open; every exit path sets it back to 1.
            Time.timeScale = 0f;
            EventSystem.current.SetSelectedGameObject(null);
            inputs.SetActive(true);

            discoveredSavePoints = MapManager.GetDiscoveredSaveSlots();

            SlotIndex currentIndex = LevelManager.CurrentIndex;
            // -1 when the current room is not a discovered save point.
            selectedIndex = discoveredSavePoints.IndexOf(currentIndex);

            if (selectedIndex == -1) //NOTE: when the player returns to a region, but didn't reach a save point
            {
                // Falls back to the discovered save point with the smallest squared offset from
                // the current room.
                selectedIndex = GetClosestSlotInRange(LevelManager.CurrentIndex, discoveredSavePoints);
            }

            currentPlayerIndex = selectedIndex;

            UpdateRoom();
            // Snaps straight to the starting position instead of panning.
            MapPivot.position = currentPosition;
        }

        private void OnDisable()
        {
            inputs.SetActive(false);
        }

        private void OnDestroy()
        {
            inputs.Dispose();
        }

        private void LateUpdate()
        {
            if (MapPivot.position != currentPosition)
            {
                // Moves a fraction speed × unscaled delta of the remaining distance each frame:
                // speed 10 at 0.016 s covers 16%, easing out; Lerp clamps the fraction at 1, so a
                // long frame snaps.
                MapPivot.position = Vector2.Lerp(MapPivot.position, currentPosition, MapSettings.FastTravelMoveSpeed * Time.unscaledDeltaTime);
            }
        }
        #endregion

        #region Methods
        private void RecalculateNavigationAngle()
        {
            navigationDotOffset = Mathf.Cos(MapSettings.MaxNavigationAngle * Mathf.Deg2Rad);
        }

        private void OnMove(Vector2 direction)
        {
            if (!inputs.AfterActionFrame)
                return;

            //Navigate through the map
            NavigateToClosestPoint(direction);

            //Update room name and map position
            UpdateRoom();
        }

        private void UpdateRoom()
        {
            // Plays the select sound on every refresh, including the one on opening.
            uiSounds.OnSelect(null);

            SlotIndex discoveredSavePoint = discoveredSavePoints[selectedIndex];
            // Target that LateUpdate pans toward.
            currentPosition = mapDrawer.GetCentralizedPosition(discoveredSavePoint);

            string roomName = LocalizationManager.GetTranslation(LevelManager.GetRoomName(discoveredSavePoint));
            roomNameText.SetText(roomName);
        }

        private void OnSubmit()
        {
            uiSounds.OnSubmit(null);
            Time.timeScale = 1.0f;

            // Travel happens only when a different point is chosen; the screen then hides at once,
            // without the end-of-frame delay.
            if (selectedIndex != currentPlayerIndex) //Travel to this save point
            {
                SlotIndex index = discoveredSavePoints[selectedIndex];
                string address = MapSettings.MapData[index].Address;
                onConfirmNewArea.Invoke(address);
                gameObject.SetActive(false);
            }
            else //Return
            {
                // Choosing the player's own point behaves like cancel.
                StartCoroutine(InputDelay());
            }
        }

        private void OnCancel()
        {
            uiSounds.OnCancel(null);
            Time.timeScale = 1.0f;

            StartCoroutine(InputDelay());
        }

        private IEnumerator InputDelay()
        {
            yield return new WaitForEndOfFrame();
            onReturn.Invoke();
            gameObject.SetActive(false);
        }

        private void NavigateToClosestPoint(Vector2 direction)
        {
            //Try to find the closest save point inside the current direction
            IEnumerable<SlotIndex> slotRange = GetSlotsInsideDirectionRange(navigationDotOffset, direction);
            // Two passes: first inside the angle cone, then in the half-plane with dot at least 0
            // (within 90°); if both find nothing, the selection stays.
            int closestIndex = GetClosestSlotInRange(discoveredSavePoints[selectedIndex], slotRange);

            //If the index was found
            if (closestIndex >= 0)
            {
                selectedIndex = closestIndex;
                return;
            }

            //Try again accepting any point on the side the direction vector points to
            slotRange = GetSlotsInsideDirectionRange(0.0f, direction);
            closestIndex = GetClosestSlotInRange(discoveredSavePoints[selectedIndex], slotRange);

            //If the index was found
            if (closestIndex >= 0)
            {
                selectedIndex = closestIndex;
                return;
            }
        }

        private int GetClosestSlotInRange(SlotIndex origin, IEnumerable<SlotIndex> slotRange)
        {
            float minNavigationDistance = float.MaxValue;

            int curClosestIndex = -1;

            foreach (SlotIndex iter in slotRange)
            {
                //Try to get a shorter way
                Vector2 distance = SlotIndex.FindOffset(iter, origin);

                // Compares squared lengths; the strict less-than keeps the earliest point in
                // iteration order on a tie.
                if (distance.sqrMagnitude < minNavigationDistance)
                {
                    //Update sqr min distance
                    minNavigationDistance = distance.sqrMagnitude;
                    // Converted back into an index into discoveredSavePoints, which is what
                    // selectedIndex holds.
                    curClosestIndex = discoveredSavePoints.IndexOf(iter);
                }
            }

            return curClosestIndex;
        }

        private IEnumerable<SlotIndex> GetSlotsInsideDirectionRange(float dotOffset, Vector2 direction)
        {
            SlotIndex origin = discoveredSavePoints[selectedIndex];
            var result = new List<SlotIndex>();

            foreach (SlotIndex iter in discoveredSavePoints)
            {
                // Skipped because the origin's zero offset normalises to a zero vector whose dot
                // of 0 would pass the half-plane test.
                if (iter == origin) //NOTE: the current point yields 0 values that are always considered in-range
                    continue;

                Vector2 normalized = SlotIndex.FindOffset(iter, origin).normalized;
                float dot = Vector2.Dot(direction, normalized);

                // Inclusive, so a point exactly on the cone edge or the perpendicular counts.
                if (dot >= dotOffset)
                    result.Add(iter);
            }

            return result;
        }
        #endregion
    }
}
