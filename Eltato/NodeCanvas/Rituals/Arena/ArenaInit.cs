/*
 * Prepares the arena by loading the saved best time, showing the gold, silver and player record
 * times as stopwatch text, and copying the cage delay and wave count from the arena settings into
 * blackboard variables. It does all of this and finishes in a single execution.
 */
using Eltato.Data;
using Eltato.Persistence;
using Eltato.Shared.ExtensionMethods;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using TMPro;
using UnityEngine;
using HeaderAttribute = ParadoxNotion.Design.HeaderAttribute;

namespace Eltato.NodeCanvas.Rituals.Arena
{
    [Category("Eltato/Rituals/Arena")]
    [Description("Setup arena variables")]
    public class ArenaInit : ActionTask
    {
        [Header("Settings")]
        public BBParameter<float> cageDelay;
        public BBParameter<int> totalWaves;

        [Header("Score")]
        public BBParameter<string> persistenceKey;
        public BBParameter<float> playerRecord;

        [Header("Texts")]
        public BBParameter<TMP_Text> goldScoreTmp;
        public BBParameter<TMP_Text> silverScoreTmp;
        public BBParameter<TMP_Text> playerRecordTmp;

        protected override void OnExecute()
        {
            // The default of 0 stands for "no saved record", and both the check below and
            // SetupArenaRewards treat 0 that way.
            playerRecord.value = PersistenceManager.Load(persistenceKey.value, 0f);

            ArenaSettings settings = GameSettings.Areas.FloatLands.Arena;
            
            // Set the records
            goldScoreTmp.value.text = settings.GoldTime.FormatToStopwatch();
            silverScoreTmp.value.text = settings.SilverTime.FormatToStopwatch();
            // When there is no record, the player record text is left unchanged.
            if (playerRecord.value > 0)
            {
                playerRecordTmp.value.text = playerRecord.value.FormatToStopwatch();
            }
            
            cageDelay.value = settings.CageDelay;
            // The wave count is the array length, so valid wave indices for GetArenaPuppets run
            // from 0 to totalWaves minus 1.
            totalWaves.value = settings.EnemyWave.Length;
            
            EndAction(true);
        }
    }
}
