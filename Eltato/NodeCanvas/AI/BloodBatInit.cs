/*
 * Fills the bat parameters from the Cathedral area's BloodBat settings through the inherited
 * SetupVariables.
 */
using Eltato.Data;

namespace Eltato.NodeCanvas.AI
{
	public class BloodBatInit : BatInit
	{
		protected override EnemyData Init()
		{
			BatSettings settings = GameSettings.Areas.Cathedral.BloodBat;
			SetupVariables(settings);
			return settings;
		}
	}
}
