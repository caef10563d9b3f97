/*
 * Drives the level-up button for one attribute. It shows the attribute's point count and runs a
 * fill animation, with start and end sounds, while a level is being added. It reports selection
 * and each finished fill back to its CharacterScreen. Init must run before OnSelect or OnFillEnd,
 * because both call that screen.
 */
using Eltato.Audio;
using Eltato.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Eltato.UI.Gameplay
{
    public class AttributeButton : MonoBehaviour
    {
        [SerializeField] private Button button;
        [SerializeField] private Animator fillAnimator;
        [SerializeField] private TextMeshProUGUI attributePoints;
        [SerializeField] private SoundReference fillStartSfx, fillEndSfx;
        
        public BaseAttribute Attribute { get; private set; }
        private CharacterScreen characterScreen;
        private SoundInstance fillStartInstance;
        private Navigation navigation, noneNavigation = new Navigation(){mode = Navigation.Mode.None};
        private int points = 0;
        private float defaultSpeedMultiplier;

        private const string Increasing = "Increasing";
        private const string Normal = "Normal";
        private const string SpeedMultiplier = "SpeedMultiplier";

        /// <summary>
        /// Caches the button's own navigation and the animator's starting SpeedMultiplier, so both
        /// can be restored after a fill.
        /// </summary>
        private void Awake()
        {
            navigation = button.navigation;
            defaultSpeedMultiplier = fillAnimator.GetFloat(SpeedMultiplier);
        }

        public void Init(CharacterScreen controller, BaseAttribute attribute)
        {
            characterScreen = controller;
            Attribute = attribute;
        }

        public void UpdatePoints(int points)
        {
            this.points = points;
            attributePoints.text = points.ToString();
        }

        public void StartIncreasingLevel(float extraSpeed = 0)
        {
            // Navigation is switched off during a fill, so the player cannot move to another
            // button until the fill is stopped or ends.
            button.navigation = noneNavigation;
            // Extra speed is added on top of the cached default; for example, a default of 1 with
            // extraSpeed 0.5 plays the fill at 1.5.
            fillAnimator.SetFloat(SpeedMultiplier, defaultSpeedMultiplier + extraSpeed);
            fillAnimator.Play(Increasing);
            fillStartInstance = fillStartSfx.PlaySound();
        }

        public void StopIncreasingLevel()
        {
            button.navigation = navigation;
            fillAnimator.SetFloat(SpeedMultiplier, defaultSpeedMultiplier);
            fillAnimator.Play(Normal);
            fillStartInstance.StopImmediate();
        }

        public void OnSelect() => characterScreen.ShowDescription(this);

        /// <summary>
        /// Adds one point to the shown count and restores navigation. The animator speed is left as
        /// StartIncreasingLevel set it.
        /// </summary>
        public void OnFillEnd()
        {
            points++;
            attributePoints.text = points.ToString();
            fillEndSfx.PlaySound();
            button.navigation = navigation;
            characterScreen.IncreasingLevel();
        }
    }
}
