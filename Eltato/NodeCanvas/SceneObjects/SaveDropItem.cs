/*
 * Tracks the chest's dropped items while running and records which ones are collected. It ends
 * once the list empties, and OnStop then writes all states to the chest's save key.
 */
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using Eltato.Persistence;
using Eltato.Persistence.Converters;
using Eltato.SceneObjects;

namespace Eltato.NodeCanvas.SceneObjects
{
	[Category("Eltato/SceneObjects")]
	[Description("Saves Dropped items collected state.")]

	public class SaveDropItem : ActionTask<Chest>
	{
		Dictionary<DropItem, DropItemSave> saves = new();

		public BBParameter<List<DropItem>> droppedItems;

		string saveKey;

		protected override void OnExecute()
		{
			saveKey = agent.SaveKey;

			// With nothing to track, the action ends at once and OnStop saves an empty item list.
			if (droppedItems.value.Count == 0)
			{
				EndAction(true);
				return;
			}

			// The action keeps running after this loop, and collection events drive its end.
			foreach (var dropItem in droppedItems.value)
			{
				saves[dropItem] = new DropItemSave(dropItem);
				dropItem.OnItemCollected += UpdateDropList;
			}
		}

		/// <summary>
		/// Unsubscribes first so one item is counted only once, then ends the action after the last
		/// item is picked up.
		/// </summary>
		private void UpdateDropList(DropItem dropItem)
		{
			dropItem.OnItemCollected -= UpdateDropList;
			saves[dropItem].collected = true;
			droppedItems.value.Remove(dropItem);

			if (droppedItems.value.Count == 0)
			{
				EndAction(true);
			}
		}

		protected override void OnStop()
		{
			foreach (var (dropItem, save) in saves)
			{
				if (save.collected) continue;
				dropItem.OnItemCollected -= UpdateDropList;
				// Uncollected items store their current offset from the chest root, so
				// LoadDropItem can respawn them there.
				save.position = (Vector2Data)(dropItem.transform.position - agent.transform.root.position);
			}

			var chestSave = new ChestSave(saves.Values.ToList());
			PersistenceManager.Save(saveKey, chestSave);
		}
	}
}
