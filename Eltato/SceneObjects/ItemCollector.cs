using Eltato.Data;
using Eltato.Player.References;
using UnityEngine;

namespace Eltato.SceneObjects
{
	public enum DropType
	{
		Light,
		Medium,
		Heavy
	}

	public enum MovingBoxType
	{
		SmallBox,
		BigBox
	}
	
	public interface IItemCollector
	{
		public bool AddItem(ItemData item, int amount);
		public void AddGold(int amount);
	}

	/// <summary>
	/// Sits on the player's body, so coins and dropped items that touch it go into the player's
	/// inventory.
	/// </summary>
	public class ItemCollector : MonoBehaviour, IItemCollector
	{
		public bool AddItem(ItemData item, int amount) => PlayerReference.Inventory.AddItem(item, amount);

		public void AddGold(int amount) => PlayerReference.Inventory.AddGold(amount);
	}
}
