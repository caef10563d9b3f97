using Eltato.Data;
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
}
