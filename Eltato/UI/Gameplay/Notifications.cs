/*
 * Displays the player's gameplay notifications: pending attribute points, collected items, gold
 * gained, enemy names, area and boss titles, and a boss health bar. Player events are wired up in
 * Awake and removed in OnDestroy. Other components call the public methods directly. Each timed
 * box keeps its own coroutine handle, so a repeat request stops the running timer and starts a new
 * one. Cutscene events fade the whole canvas in and out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using I2.Loc;
using UnityEngine.UI;
using Eltato.Player.References;
using Eltato.Shared;
using Eltato.Data;
using Eltato.Audio;

namespace Eltato.UI.Gameplay
{
    public class Notifications : MonoBehaviour
    {
        private UISettings Settings => GameSettings.UI;

        #region Variable Assignments

        [SerializeField] private GameObject levelUp = null;
        [SerializeField] private TMP_Text attributePoints = null;

        [SerializeField] private Animator canvasAnimator = null;
        [Tooltip("Display defeat boss message and new area message")]
        [SerializeField] private GameObject titleBox = null;
        [SerializeField] private Localize title = null;

        [SerializeField] private Animator bossStatus = null;
        [SerializeField] private Slider bossHealth = null;
        [SerializeField] private Localize bossName = null;
        [SerializeField] private ImmunityBar immunityBar = null;

        [SerializeField] private GameObject goldBox = null;
        [SerializeField] private TextMeshProUGUI goldValue = null;

        [SerializeField] private GameObject infoBox = null;
        [SerializeField] private TextMeshProUGUI infoText = null;

        [SerializeField] private SoundReference titleSound = null;
        [SerializeField] private SoundReference defeatBossSound = null;

        [SerializeField] private GameEvent onCutsceneStart = null;
        [SerializeField] private GameEvent onCutsceneEnd = null;

        private Coroutine infoCoroutine = null;
        private Coroutine goldCoroutine = null;
        private Coroutine titleCoroutine = null;
        private Coroutine bossHealthCoroutine = null;
        /// <summary>
        /// Gold total shown in the gold box; it builds up across pickups and resets only when the
        /// box times out.
        /// </summary>
        private int goldCounter = 0;

        private const string FadeIn = "FadeIn";
        private const string FadeOut = "FadeOut";

        #endregion

        #region Unity Methods

        /// <summary>
        /// Subscriptions last for the component's whole lifetime, not only while it is enabled.
        /// </summary>
        private void Awake()
        {
            // Subscribe to level and attributes updates
            PlayerReference.OnUpdateBaseAttributes += OnUpdateAttributes;
            PlayerReference.OnLevelUp += OnLevelUp;

            // Subscribe to gold updates
            PlayerReference.OnAddGold += OnAddGold;

            // Subscribe to items
            PlayerReference.OnCollectItem += OnCollectItem;

            onCutsceneStart += OnCutsceneStart;
            onCutsceneEnd += OnCutsceneEnd;
        }

        private void OnDestroy()
        {
            PlayerReference.OnUpdateBaseAttributes -= OnUpdateAttributes;
            PlayerReference.OnLevelUp -= OnLevelUp;
            PlayerReference.OnAddGold -= OnAddGold;
            PlayerReference.OnCollectItem -= OnCollectItem;
            onCutsceneStart -= OnCutsceneStart;
            onCutsceneEnd -= OnCutsceneEnd;
        }

        /// <summary>
        /// Shows the level-up indicator at start if points are already unspent, for example points
        /// left from before a scene load.
        /// </summary>
        private void Start()
        {
            if (PlayerReference.Attributes.AttributePoints > 0)
            {
                OnLevelUp();
            }
        }

        #endregion

        #region Subscribed Methods

        private void OnCutsceneStart()
        {
            canvasAnimator.Play(FadeOut);
        }

        private void OnCutsceneEnd()
        {
            canvasAnimator.Play(FadeIn);
        }

        private void OnCollectItem(ItemData item)
        {
            // Relic items also request the full-screen popup; every item, relic or not, gets the
            // short info text.
            if (item is RelicItemData)
            {
                UIManager.FullPopup.RequestMessage(item);
            }

            DisplayInfo(item.ItemName);
        }

        /// <summary>
        /// Each pickup restarts the timer without resetting the sum. Picking up 50 and then 30
        /// within the notification duration shows "+80". After the duration passes with no pickup,
        /// the box hides and the sum returns to 0.
        /// </summary>
        private void OnAddGold(int gold)
        {
            // Adds more amount of gold
            goldCounter += gold;
            goldValue.text = string.Format("+{0}", goldCounter);

            // Shows and resets the gold notification
            goldBox.SetActive(true);

            // Stopping the old coroutine before it finishes also skips its goldCounter reset,
            // which is what lets the amounts add up.
            if (goldCoroutine != null)
            {
                StopCoroutine(goldCoroutine);
            }
            goldCoroutine = StartCoroutine(InfoGold());
        }

        private IEnumerator InfoGold()
        {
            yield return new WaitForSeconds(Settings.NotificationDuration);

            goldBox.SetActive(false);
            goldCounter = 0;
        }

        #endregion

        #region Instance Methods

        /// <summary>
        /// Sets the enemy info on the info box.
        /// </summary>
        /// <param name="enemyData">data of the enemy.</param>
        public void DisplayEnemyInfo(EnemyData enemyData)
        {
            DisplayInfo(enemyData.EnemyName);
        }

        /// <summary>
        /// Sets info text on the info notification.
        /// </summary>
        /// <param name="text">text to be displayed</param>
        private void DisplayInfo(string text)
        {
            // Updates Text
            infoText.text = text;

            // Shows and resets the notification
            infoBox.SetActive(true);

            // Restarting the coroutine makes the box stay for a full duration after the latest
            // message.
            if (infoCoroutine != null)
            {
                StopCoroutine(infoCoroutine);
            }
            infoCoroutine = StartCoroutine(InfoText());
        }

        private IEnumerator InfoText()
        {
            yield return new WaitForSeconds(Settings.NotificationDuration);

            infoBox.SetActive(false);
        }

        /// <summary>
        /// Shows the indicator whenever a level-up fires; OnUpdateAttributes hides it once the
        /// points reach 0.
        /// </summary>
        private void OnLevelUp()
        {
            // Updates text
            attributePoints.text = PlayerReference.Attributes.AttributePoints.ToString();

            // Lets players know that new points has been added
            levelUp.SetActive(true);
        }

        private void OnUpdateAttributes()
        {
            attributePoints.text = PlayerReference.Attributes.AttributePoints.ToString();
            levelUp.SetActive(PlayerReference.Attributes.AttributePoints > 0);
        }

        /// <summary>
        /// Updates boss data and percentage to be displayed on the boss health bar.
        /// </summary>
        /// <param name="enemyName">boss name in a Localized string</param>
        /// <param name="immunities">immunities the boss have</param>
        /// <param name="onUpdateHeathPercentage">receives the callback method to overwrite</param>
        public void DisplayHealth(LocalizedString enemyName, List<DamageType> immunities, ref Action<float> onUpdateHeathPercentage)
        {
            // Stops the bossHealthCoroutine if it's playing
            if (bossHealthCoroutine != null)
            {
                // Cancels a delayed hide from an earlier HideHealth call, so a bar that was just
                // shown is not faded out by the old timer.
                StopCoroutine(bossHealthCoroutine);
            }

            // Updates the vital system
            immunityBar.DisplayBar(immunities);
            // Uses the term of the localized string, so the name displays in the current language.
            bossName.SetTerm(enemyName.mTerm);
            // Appends the slider update to the caller's delegate through ref, so each percentage
            // the caller raises moves the bar. The value is expected in the 0 to 1 range, with 1
            // set below as full.
            onUpdateHeathPercentage += UpdateHeathPercentage;
            bossHealth.value = 1;

            // Shows the boss healthbar
            bossStatus.gameObject.SetActive(true);
            // The FadeOut bool is cleared so the animator leaves or skips its fade-out state;
            // HideBossStatus sets it again later.
            bossStatus.SetBool(FadeOut, false);
        }

        public void HideHealth()
        {
            // The handle is kept so that a following DisplayHealth can cancel this pending hide.
            bossHealthCoroutine = StartCoroutine(HideBossStatus());
        }

        private void UpdateHeathPercentage(float percentage)
        {
            bossHealth.value = percentage;
        }

        private IEnumerator HideBossStatus()
        {
            yield return new WaitForSeconds(Settings.DelayToHideBossLife);

            bossStatus.SetBool(FadeOut, true);
        }

        /// <summary>
        /// Shows the title message for areas.
        /// </summary>
        /// <param name="title">Localized string of the title</param>
        public void DisplayTitle(LocalizedString title, bool welcomeDelay)
        {
            // true chooses the welcome delay and title sound; false chooses the defeat delay and
            // boss-defeat sound.
            var delay = welcomeDelay ? Settings.DelayForWelcomeMessage : Settings.DelayForDefeatMessage;

            DisplayTitle(welcomeDelay ? titleSound : defeatBossSound, title, delay);
        }

        private void DisplayTitle(SoundReference sfx, LocalizedString sceneryTitle, float titleDelay)
        {
            // The text term is set at once, while the box itself appears only after the delay in
            // ShowTitle.
            title.SetTerm(sceneryTitle.mTerm);

            // If a title is still pending or showing, it is stopped and the box is hidden, so the
            // new title appears fresh after its own delay.
            if (titleCoroutine != null)
            {
                StopCoroutine(titleCoroutine);
                titleBox.SetActive(false);
            }

            titleCoroutine = StartCoroutine(ShowTitle(sfx, titleDelay));
        }

        private IEnumerator ShowTitle(SoundReference sfx, float delayDuration)
        {
            yield return new WaitForSeconds(delayDuration);
            titleBox.SetActive(true);

            sfx.PlaySound();
        }

        #endregion
    }
}
