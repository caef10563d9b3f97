/*
 * Runs when an arena attempt ends. It saves and shows a new best time, then picks which reward
 * keys to show and lays them out in a row centred on a drop point. The gold and silver keys need
 * the run to be within their time limits and the matching relic to be missing, while the bronze
 * key only needs its relic missing. It reports whether any key appeared and whether gold was
 * earned.
 */
using Eltato.Data;
using Eltato.Persistence;
using Eltato.Shared.ExtensionMethods;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using TMPro;
using UnityEngine;
using HeaderAttribute = ParadoxNotion.Design.HeaderAttribute;

namespace Eltato.NodeCanvas.UI
{
    [Category("Eltato/Rituals/Arena")]
    [Description("Please describe what this ActionTask does.")]
    public class SetupArenaRewards : ActionTask
    {
        [Header("Score")]
        public BBParameter<string> persistenceKey;
        public BBParameter<float> arenaTime;
        public BBParameter<float> playerRecord;
        public BBParameter<TMP_Text> playerRecordTmp;

        [Header("Assets")]
        public BBParameter<RelicItemData> goldRelic;
        public BBParameter<RelicItemData> silverRelic;
        public BBParameter<RelicItemData> bronzeRelic;

        [Header("Drop Items")]
        public BBParameter<Transform> dropItemCenter;
        public BBParameter<Transform> goldKey;
        public BBParameter<Transform> silverKey;
        public BBParameter<Transform> bronzeKey;

        [Header("Out")]
        public BBParameter<bool> haveKeyAvailable;
        public BBParameter<bool> highScore;

        protected override void OnExecute()
        {
            // The drop centre object is hidden here; only its position is used below.
            dropItemCenter.value.gameObject.SetActive(false);
            highScore.value = false;

            // Save new record    
            float milliseconds = arenaTime.value;
            // A record of 0 counts as no record, so any time beats it, and a slower run leaves the
            // saved record untouched.
            if (playerRecord.value == 0 || milliseconds < playerRecord.value)
            {
                playerRecord.value = milliseconds;
                playerRecordTmp.value.text = milliseconds.FormatToStopwatch();
                PersistenceManager.Save(persistenceKey.value, milliseconds);
            }

            ArenaSettings settings = GameSettings.Areas.FloatLands.Arena;
            var inventory = Eltato.Player.References.PlayerReference.Inventory;
            var availableItems = new System.Collections.Generic.List<Transform>();

            // Add relics
            if (!inventory.HasRelic(goldRelic.value) && milliseconds <= settings.GoldTime)
            {
                availableItems.Add(goldKey.value);
                highScore.value = true;
            }
            if (!inventory.HasRelic(silverRelic.value) && milliseconds <= settings.SilverTime)
            {
                availableItems.Add(silverKey.value);
            }
            if (!inventory.HasRelic(bronzeRelic.value))
            {
                availableItems.Add(bronzeKey.value);
            }

            var spawnPos = dropItemCenter.value.position;
            if (availableItems.Count > 1)
            {
                // Shifting left by half the total span centres the row: with 3 keys and a spacing
                // of 2, the first key sits at -2 from centre and the others at 0 and +2.
                spawnPos.x -= settings.ItemSpacing / 2f * (availableItems.Count - 1);
            }

            foreach (var item in availableItems)
            {
                // Keys that were not chosen keep their current active state; only the chosen keys
                // are enabled and moved.
                item.gameObject.SetActive(true);
                item.position = spawnPos;
                spawnPos.x += settings.ItemSpacing;
            }

            haveKeyAvailable.value = availableItems.Count > 0;
            EndAction(true);
        }
    }
}
