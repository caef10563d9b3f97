/*
 * Picks the pot drop setting that matches the agent pot's drop type and writes it, with the pot's
 * own items and objects, to outDrop.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using Eltato.Data;
using Eltato.SceneObjects;
using HeaderAttribute = ParadoxNotion.Design.HeaderAttribute;

namespace Eltato.NodeCanvas.SceneObjects
{
	[Category("Eltato/SceneObjects")]
	[Description("Initializes Pot Drop")]

	public class GetPotDrop : ActionTask<Pot>
	{
		[Header("Out")]
		public BBParameter<IDrop> outDrop;

		/// <summary>
		/// Read again on each access, so it always uses the current global settings.
		/// </summary>
		private SceneObjectsSettings Settings => GameSettings.SceneObjects;

		protected override void OnExecute()
		{
			outDrop.value = GetDrop(agent.DropType);
			EndAction(true);
		}

		/// <summary>
		/// Each supported type pairs its pot setting with the same agent items and objects. Any
		/// other enum value throws, so a new DropType needs a case here.
		/// </summary>
		private DropChanceData GetDrop(DropType dropType)
		{
			return dropType switch
			{
				DropType.Light => new DropChanceData(Settings.PotLightDrop, agent.DropItems, agent.DropObjects),
				DropType.Medium => new DropChanceData(Settings.PotMediumDrop, agent.DropItems, agent.DropObjects),
				DropType.Heavy => new DropChanceData(Settings.PotHeavyDrop, agent.DropItems, agent.DropObjects),
				_ => throw new System.NotImplementedException("Use a valid drop type"),
			};
		}
	}
}
