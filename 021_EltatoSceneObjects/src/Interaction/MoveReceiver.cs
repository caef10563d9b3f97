using UnityEngine;

namespace Eltato.SceneObjects.Interaction
{
	public class MoveReceiver : MonoBehaviour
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
	}
}
