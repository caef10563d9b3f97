/*
 * Death payload that adds the current room's prefab name and the reason the caller passes.
 */
namespace Eltato.Analytics
{
    public class PlayerDeathAnalysis : GameplayAnalysis
    {
        public override AnalyticEvent Event => AnalyticEvent.PlayerDeath;

        public string DeathRoom { get; set; }

        public string DeathReason { get; set; }
    }
}
