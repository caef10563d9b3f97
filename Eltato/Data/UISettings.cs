/*
 * Timing and colours of the interface: notifications and messages, dialogue typing, cutscene
 * skipping, manual scrolling, the level-up fill of the character screen and attribute colours.
 */
using UnityEngine;

namespace Eltato.Data
{
    /// <summary>
    /// CreateAssetMenu adds an editor menu entry, and nameof makes new assets default to the name
    /// "UISettings". GameSettings.UI hands out the instance held by the environment settings root
    /// asset.
    /// </summary>
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Global/UI", fileName = nameof(UISettings))]
    public class UISettings : ScriptableObject
    {
        /// <summary>
        /// None of these floats has a Range attribute, so the inspector accepts zero or negative
        /// values for them.
        /// </summary>
        [Header("Notifications")]
        [SerializeField] private float notificationDuration = 3f;
        [SerializeField] private float delayForWelcomeMessage = 1f;
        [SerializeField] private float delayForDefeatMessage = 2f;
        [SerializeField] private float delayToHideBossLife = 2f;
        [SerializeField] private float noteShotcutDuration = 3f;

        [Header("Dialogue")]
        [SerializeField] private float dialoguePopupDuration = 2f;
        /// <summary>
        /// Pause after each typed character; a comma and the end of a sentence pause longer.
        /// </summary>
        [SerializeField] private float characterDelay = 0.03f;
        /// <summary>
        /// The defaults scale up from the character delay of 0.03: a comma waits five times as long
        /// (0.15) and a sentence end ten times as long (0.3).
        /// </summary>
        [SerializeField] private float commaDelay = 0.15f;
        [SerializeField] private float sentenceDelay = 0.3f;

        [Header("Cutscenes")]
        [SerializeField] private float timeToSkipCutscene = 1f;

        [Header("Manual Scroll")]
        [SerializeField] private float keyboardManualScrollSpeed = 500f;
        [SerializeField] private float gamepadManualScrollSpeed = 500f;

        [Header("Character Screen")]
        [SerializeField] private float levelSpeedBoost = 0.05f;
        [SerializeField] private float maxLevelSpeedBoost = 1f;
        /// <summary>
        /// The three colours default to white, green and red, and are set per asset in the
        /// inspector.
        /// </summary>
        [SerializeField] private Color stoppedMandalaColor = Color.white;
        [SerializeField] private Color positiveAttributeColor = Color.green;
        [SerializeField] private Color negativeAttributeColor = Color.red;

        /// <summary>
        /// Read-only access to the serialized fields. Color is a struct, so the colour properties
        /// return copies.
        /// </summary>
        public float NotificationDuration => notificationDuration;
        public float DelayForWelcomeMessage => delayForWelcomeMessage;
        public float DelayForDefeatMessage => delayForDefeatMessage;
        public float DelayToHideBossLife => delayToHideBossLife;
        public float NoteShotcutDuration => noteShotcutDuration;
        public float DialoguePopupDuration => dialoguePopupDuration;
        public float CharacterDelay => characterDelay;
        public float CommaDelay => commaDelay;
        public float SentenceDelay => sentenceDelay;
        public float TimeToSkipCutscene => timeToSkipCutscene;
        public float KeyboardManualScrollSpeed => keyboardManualScrollSpeed;
        public float GamepadManualScrollSpeed => gamepadManualScrollSpeed;
        public float LevelSpeedBoost => levelSpeedBoost;
        public float MaxLevelSpeedBoost => maxLevelSpeedBoost;
        public Color StoppedMandalaColor => stoppedMandalaColor;
        public Color PositiveAttributeColor => positiveAttributeColor;
        public Color NegativeAttributeColor => negativeAttributeColor;
    }
}
