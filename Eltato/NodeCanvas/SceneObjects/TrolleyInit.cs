/*
 * Copies the trolley damage from the global scene-object settings into a blackboard variable and
 * ends successfully at once, so later tasks can read it.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Eltato.BattleSystem;
using Eltato.Data;

namespace Eltato.NodeCanvas.SceneObjects
{
    [Category("Eltato/SceneObjects")]
    [Description("Initialize Trolley's settings")]

    public class TrolleyInit : ActionTask
	{
		public BBParameter<DamageData> trolleyDamage;

		protected override void OnExecute()
		{
			var settings = GameSettings.SceneObjects;

			trolleyDamage.value = settings.TrolleyDamage;
			EndAction(true);
		}
	}
}
