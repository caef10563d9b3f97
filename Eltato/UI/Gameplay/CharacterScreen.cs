/*
 * Lets the player spend unspent attribute points by holding submit on a selected attribute button.
 * ShowDescription sets the current button that the submit handlers and PlayerCanLevelUp read, so a
 * button must be shown before a press can raise anything. A press starts the button's fill, and
 * each IncreasingLevel call then spends one point and either restarts the fill faster or ends the
 * hold. When points run out, the mandala images turn to the stopped color and their animators
 * freeze, and OnEnable brings back the stored colors and speed only while points remain.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;
using Eltato.Data;
using Eltato.Inputs;
using Eltato.Player.References;
using PlayerAttributes = Eltato.Player.References.PlayerAttributes; //NOTE: contains both a namespace and type with this name

namespace Eltato.UI.Gameplay
{
    public class CharacterScreen : SerializedMonoBehaviour
    {
        /// <summary>
        /// True only when at least one point is unspent and the selected attribute is below its
        /// maximum; it dereferences currentBtn, so it needs ShowDescription to have run first.
        /// </summary>
        private bool PlayerCanLevelUp => PlayerAttributes.AttributePoints > 0 && !PlayerAttributes.IsMaxAttribute(currentBtn.Attribute);
        private UISettings UISettings => GameSettings.UI;
        /// <summary>
        /// Looked up through PlayerReference on every access instead of being kept in a field.
        /// </summary>
        private PlayerAttributes PlayerAttributes => PlayerReference.Attributes;

        /// <summary>
        /// Awake initialises and OnEnable refreshes every entry; OnEnable throws
        /// ArgumentOutOfRangeException for any key other than the four attributes it handles.
        /// </summary>
        [SerializeField] private Dictionary<BaseAttribute, AttributeButton> attributeButtons = new Dictionary<BaseAttribute, AttributeButton>();
        [SerializeField] private PlayerStatusPanel playerStatusPanel = null;

        [SerializeField] private TextMeshProUGUI attributePoints = null;

        [Space]
        [SerializeField] private Localize attributeName = null;
        [SerializeField] private Localize description = null;

        [Space]
        [SerializeField] private Image outsideMandalaImage = null;
        [SerializeField] private Image insideMandalaImage = null;
        [SerializeField] private Animator outsideMandalaAnimator = null;
        [SerializeField] private Animator insideMandalaAnimator = null;

        [SerializeField] private LocalizedString vitalityTitle = null;
        [SerializeField] private LocalizedString vitalityDescription = null;

        [Space]
        [SerializeField] private LocalizedString strengthTitle = null;
        [SerializeField] private LocalizedString strengthDescription = null;

        [Space]
        [SerializeField] private LocalizedString dexterityTitle = null;
        [SerializeField] private LocalizedString dexterityDescription = null;

        [Space]
        [SerializeField] private LocalizedString wisdomTitle = null;
        [SerializeField] private LocalizedString wisdomDescription = null;

        private UIInputs uiInputs = null;

        /// <summary>
        /// The button last passed to ShowDescription; null until then.
        /// </summary>
        private AttributeButton currentBtn = null; 

        //attributes colors
        private Color outsideMandalaColor = new Color();
        /// <summary>
        /// Captured in Awake so OnEnable can restore both images after IncreasingLevel has tinted
        /// them with the stopped color.
        /// </summary>
        private Color insideMandalaColor = new Color();

        //attributes increasing
        private float levelFillExtraSpeed = 0.0f;
        /// <summary>
        /// Shared by the press, release and IncreasingLevel paths; stays true only while a hold is
        /// running and more points can be spent, so a release that started no hold is ignored.
        /// </summary>
        private bool increasingLevel = false;

        #region Unity Callbacks

        private void Awake()
        {
            // Created once and disposed in OnDestroy; OnEnable and OnDisable only toggle it, so
            // the handlers subscribed here stay attached across openings.
            uiInputs = new UIInputs(true);
            uiInputs.OnSubmitPressed += OnSubmitPressed;
            uiInputs.OnSubmitReleased += OnSubmitReleased;

            // Must run before any IncreasingLevel call that overwrites the colors, or the stopped
            // color would be stored as the one to restore.
            outsideMandalaColor = outsideMandalaImage.color;
            insideMandalaColor = insideMandalaImage.color;

            foreach ((BaseAttribute attribute, AttributeButton attributeButton) in attributeButtons)
            {
                attributeButton.Init(this, attribute);
            }
        }
        private void OnEnable()
        {
            foreach ((BaseAttribute attribute, AttributeButton attributeButton) in attributeButtons)
            {
                // Picks the total for the button's attribute; an unknown key throws and leaves the
                // remaining buttons unrefreshed.
                int value = attribute switch
                {
                    BaseAttribute.Vitality => PlayerAttributes.VitalityTotalPoints,
                    BaseAttribute.Strength => PlayerAttributes.StrengthTotalPoints,
                    BaseAttribute.Dexterity => PlayerAttributes.DexterityTotalPoints,
                    BaseAttribute.Wisdom => PlayerAttributes.WisdomTotalPoints,
                    _ => throw new System.ArgumentOutOfRangeException(nameof(attribute)),
                };

                attributeButton.UpdatePoints(value);
            }

            uiInputs.SetActive(true);

            attributePoints.text = PlayerAttributes.AttributePoints.ToString();

            // With zero points nothing is restored, so a mandala stopped when the last point was
            // spent stays grey and frozen.
            if (PlayerAttributes.AttributePoints > 0)
            {
                insideMandalaImage.color = insideMandalaColor;
                outsideMandalaImage.color = outsideMandalaColor;
                insideMandalaAnimator.speed = 1;
                outsideMandalaAnimator.speed = 1;
            }
        }
        private void OnDisable()
        {
            // Inputs are off while hidden, so submit presses cannot spend points off-screen.
            uiInputs.SetActive(false);
        }

        private void OnDestroy()
        {
            uiInputs.Dispose();
        }
        #endregion

        #region Inputs
        private void OnSubmitPressed()
        {
            // With no points left or a maxed attribute the press does nothing and no hold begins.
            if (PlayerCanLevelUp)
            {
                increasingLevel = true;
                // Each press starts again from the base speed, so the boost only builds within one
                // uninterrupted hold.
                levelFillExtraSpeed = 0.0f;
                currentBtn.StartIncreasingLevel(levelFillExtraSpeed);
            }
        }

        private void OnSubmitReleased()
        {
            // If the hold already ended because points ran out, the release does not stop the
            // button a second time.
            if (increasingLevel)
            {
                increasingLevel = false;
                currentBtn.StopIncreasingLevel();
            }
        }
        #endregion

        #region Methods
        //when dpad move, the player can see the attribute description and the amount of points that will be increased
        public void ShowDescription(AttributeButton attributeButton)
        {
            // Stored before the switch, so even when an unknown attribute throws, later checks use
            // this button.
            currentBtn = attributeButton;
            switch (currentBtn.Attribute)
            {
                case BaseAttribute.Vitality:
                    attributeName.SetTerm(vitalityTitle.mTerm);
                    description.SetTerm(vitalityDescription.mTerm);
                    break;

                case BaseAttribute.Strength:
                    attributeName.SetTerm(strengthTitle.mTerm);
                    description.SetTerm(strengthDescription.mTerm);
                    break;

                case BaseAttribute.Dexterity:
                    attributeName.SetTerm(dexterityTitle.mTerm);
                    description.SetTerm(dexterityDescription.mTerm);
                    break;

                case BaseAttribute.Wisdom:
                    attributeName.SetTerm(wisdomTitle.mTerm);
                    description.SetTerm(wisdomDescription.mTerm);
                    break;

                default:
                    throw new System.ArgumentOutOfRangeException(nameof(attributeButton));
            }

            // Cleared first so no preview stays visible when the attribute cannot be raised.
            playerStatusPanel.ClearComparison();
            if (PlayerCanLevelUp)
            {
                playerStatusPanel.CompareLevelUpAttribute(currentBtn.Attribute);
            }
        }

        //show on screen: the attribute points and the status colors constantly increasing
        public void IncreasingLevel()
        {
            // Spends one point on the selected attribute per call; nothing in this class calls
            // this method, so each call comes from outside it.
            PlayerAttributes.AddAttribute(currentBtn.Attribute);
            attributePoints.text = PlayerAttributes.AttributePoints.ToString();

            //when it can still increase
            if (increasingLevel = PlayerCanLevelUp)
            {
                //speedUp increasing while player maintain button pressed
                if (levelFillExtraSpeed < UISettings.MaxLevelSpeedBoost)
                {
                    // The enclosing condition assigns PlayerCanLevelUp to increasingLevel and
                    // tests it, so this branch keeps the hold alive; with LevelSpeedBoost 0.3 and
                    // MaxLevelSpeedBoost 1, successive points give 0.3, 0.6, 0.9, then 1.0 (1.2
                    // clamped), and it stays at 1.0.
                    levelFillExtraSpeed += UISettings.LevelSpeedBoost;
                    if (levelFillExtraSpeed > UISettings.MaxLevelSpeedBoost) levelFillExtraSpeed = UISettings.MaxLevelSpeedBoost;
                }

                // Refreshed because the previous point has already been applied, so the preview
                // shows the next one.
                playerStatusPanel.CompareLevelUpAttribute(currentBtn.Attribute);
                currentBtn.StartIncreasingLevel(levelFillExtraSpeed);
            }
            //when can't increase
            else
            {
                // Reached with increasingLevel now false, so the later release does nothing.
                currentBtn.StopIncreasingLevel();
                playerStatusPanel.ClearComparison();

                // Grey and frozen until OnEnable finds points again.
                insideMandalaImage.color = UISettings.StoppedMandalaColor;
                outsideMandalaImage.color = UISettings.StoppedMandalaColor;
                insideMandalaAnimator.speed = 0;
                outsideMandalaAnimator.speed = 0;
            }
        }
        #endregion
    }
}
