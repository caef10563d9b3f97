using Eltato.Data;
using UnityEngine;

namespace Eltato.SceneObjects.Interaction
{
	public class TriggerActivator : MonoBehaviour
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
	}
}
