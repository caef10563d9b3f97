/*
 * Reads the drop data from the agent chest's data into the outDrop blackboard variable and ends
 * successfully in the same frame.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Eltato.Data;
using Eltato.SceneObjects;

namespace Eltato.NodeCanvas.SceneObjects
{
	[Category("Eltato/SceneObjects")]
	[Description("Get the Chest Drop")]

	public class GetChestDrop : ActionTask<Chest>
	{
		public BBParameter<IDrop> outDrop;

		protected override void OnExecute()
		{
			outDrop.value = agent.ChestData.DropValueData;
			EndAction(true);
		}
	}
}
