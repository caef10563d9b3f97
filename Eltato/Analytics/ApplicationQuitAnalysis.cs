/*
 * Quit payload without a player snapshot; its two writable properties become the sent fields.
 */
namespace Eltato.Analytics
{
    public class ApplicationQuitAnalysis : IAnalyticData
    {
        public AnalyticEvent Event => AnalyticEvent.ApplicationQuit;

        public string LastActiveScene { get; set; }

        public float TotalTimePlayed { get; set; }
    }
}
