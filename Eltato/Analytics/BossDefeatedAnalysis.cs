namespace Eltato.Analytics
{
    /// <summary>
    /// The base constructor reads the player references before these two values are assigned.
    /// </summary>
    public class BossDefeatedAnalysis : GameplayAnalysis
    {
        public override AnalyticEvent Event => AnalyticEvent.BossDefeated;

        /// <summary>
        /// Each public settable property here is sent as a parameter named bossName or
        /// bossFightDuration.
        /// </summary>
        public string BossName { get; set; }/// Name of the boss defeated By the player.

        public float BossFightDuration { get; set; } /// Time in seconds for this boss defeat.

        /// <summary>
        /// Constructor initializing the gameplay related data too.
        /// </summary>
        public BossDefeatedAnalysis(string boss, float duration)
        {
            this.BossName = boss;
            this.BossFightDuration = duration;
        }
    }
}
