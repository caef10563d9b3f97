using System.Collections.Generic;
using Eltato.Analytics;
using Eltato.Gameplay;
using Eltato.Persistence;
using Eltato.Player.References;
using Eltato.Shared;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Eltato.NodeCanvas.GameController
{
    [Category("Eltato/Game Manager")]
    [Description("Save GameSlotData in temporary data and send info to analytics")]
    public class GameEnding : ActionTask
    {
        public enum EndingType
        {
            DefeatAmon,
            DefeatEloria,
            FreeEloria
        }
        public BBParameter<EndingType> endingType;
        
        protected override string info => $"{name}: {endingType}";

        protected override void OnExecute()
        {
            // Must run before the load below so the saved slot data includes the latest time per
            // area.
            Singleton<GameplayController>.Instance.OnGameSlotData();
            Dictionary<Shared.Enums.GameArea, float> timePerAreas = PersistenceManager.Load<GameSlotData>().timePerArea;
            
            // The ending is sent by its enum name, so renaming a member changes what analytics
            // receives.
            AnalyticsManager.GameEnding(endingType.value.ToString(), timePerAreas);

            EndAction(true);
        }
    }
}
