/*
 * Payloads each report an event; the enum name, first letter lowercased, becomes the sent event
 * name.
 */
namespace Eltato.Analytics
{
    public interface IAnalyticData
    {
        AnalyticEvent Event { get; }
    }

    public enum AnalyticEvent
    {
        PlayerDeath,
        BossDefeated,
        GameEnding,
        ExitGameplay,
        ApplicationQuit,
    }
}
