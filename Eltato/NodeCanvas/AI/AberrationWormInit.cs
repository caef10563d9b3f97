/*
 * Reuses SlimeInit's SetupVariables with the Temple area's AberrationWorm settings and returns
 * them for the agent's Setup.
 */
using Eltato.Data;

namespace Eltato.NodeCanvas.AI
{
    public class AberrationWormInit : SlimeInit
    {
        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.Temple.AberrationWorm;

            SetupVariables(settings);

            return settings;
        }
    }
}
