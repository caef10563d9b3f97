/*
 * Loads the chest's save by its key, falling back to a new ChestSave when nothing is stored. If
 * the chest was opened, it respawns each uncollected item and outputs these items with the opened
 * flag.
 */
using System.Collections.Generic;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using Eltato.Gameplay;
using Eltato.Persistence;
using Eltato.SceneObjects;

namespace Eltato.NodeCanvas.SceneObjects
{
	[Category("Eltato/SceneObjects")]
	[Description("Loads Dropped items collected state.")]

	public class LoadDropItem : ActionTask<Chest>
	{
		public BBParameter<bool> opened;
		public BBParameter<List<DropItem>> outDrop;

		protected override void OnExecute()
		{
			var save = PersistenceManager.Load(agent.SaveKey, new ChestSave());
			var droppedItems = new List<DropItem>();

			if (save.opened)
			{
				foreach (var dropItemSave in save.dropItems)
				{
					if (dropItemSave.collected) continue;

					// Saved positions are offsets from the chest's root, matching how SaveDropItem
					// stores them, so items follow the chest if its root moves.
					var item = GameplayController.GameplayReferences.SpawnItem(dropItemSave.itemDropValue, (Vector3)dropItemSave.position + agent.transform.root.position);
					droppedItems.Add(item);
				}
			}

			opened.value = save.opened;
			outDrop.value = droppedItems;
			EndAction(true);
		}
	}
}
