/*
 * Copies the arena price from the FloatLands arena settings into a blackboard integer and ends
 * successfully straight away, so the graph can read the price without touching the settings
 * itself.
 */
using Eltato.Data;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Eltato.NodeCanvas.Rituals.Arena
{
    [Category("Eltato/Rituals/Arena")]
    [Description("Please describe what this ActionTask does.")]
    public class GetArenaPrice : ActionTask
    {
        [Header("Out")]
        public BBParameter<int> arenaPrice;

        protected override void OnExecute()
        {
            arenaPrice.value = GameSettings.Areas.FloatLands.Arena.ArenaPrice;
            
            EndAction(true);
        }
    }
}
