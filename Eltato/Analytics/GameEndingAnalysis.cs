/*
 * Ending payload; AverageTimePerArea is the mean of the per-area times that the sender computes.
 */
namespace Eltato.Analytics
{
    public class GameEndingAnalysis : GameplayAnalysis
    {
        public override AnalyticEvent Event => AnalyticEvent.GameEnding;
        
        public string EndingType { get; set; }

        public float AverageTimePerArea { get; set; }
    }
}
