/*
 * Payload sent on leaving the Gameplay scene; it inherits the player snapshot taken at
 * construction.
 */
using UnityEngine;
namespace Eltato.Analytics
{
    public class ExitGameplayAnalysis : GameplayAnalysis
    {
        public override AnalyticEvent Event => AnalyticEvent.ExitGameplay;

        public float GameplayDuration { get; set; }

        public string LastRoom { get; set; }
    }
}
