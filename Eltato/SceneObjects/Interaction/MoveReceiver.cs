using Eltato.Level;
using Eltato.Persistence;
using UnityEngine;

namespace Eltato.SceneObjects.Interaction
{
	public class MoveReceiver : MonoBehaviour, IPersistentState
	{
		#region Enum
		private enum BodyType
		{
			Door,
			Elevator,
			MovingPlatform
		}
		#endregion
		
		[SerializeField] private BodyType bodyType;

		[Range(0, 10f)] public float targetVelocity = 0.5f;
		[Range(0, 10f)] public float returnVelocity = 2f;
		
		[Tooltip("The offset from the activator when the elevator stops")]
		public float stopOffsetY;

		public bool saveState;

		/// <summary>
		/// With saveState, keeps the receiver as used under the room and the object's name, the key the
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
