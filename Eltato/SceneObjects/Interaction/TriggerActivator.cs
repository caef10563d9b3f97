using Eltato.Data;
using Eltato.Level;
using Eltato.Persistence;
using UnityEngine;

namespace Eltato.SceneObjects.Interaction
{
	public class TriggerActivator : MonoBehaviour, IPersistentState
	{
		#region Enum
		private enum TriggerType
		{
			Basic,
			Relic,
			Destroyable
		}
		#endregion

		[SerializeField] private TriggerType triggerType;
		
		public RelicItemData relic;
		
		public bool releaseOnExit;
		public bool saveState;

		/// <summary>
		/// With saveState, keeps the trigger as used under the room and the object's name, the key the
		/// graph's LoadState reads.
		/// </summary>
		public void SaveState()
		{
			if (saveState)
			{
				PersistenceManager.Save(PersistenceManager.GetTypeKey(LevelManager.CurrentRoomInfo.PrefabName, gameObject), true);
			}
		}
	}
}
