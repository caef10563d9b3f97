/*
 * A trap whose damage comes from the lava entry in game settings.
 */
using Eltato.Data;
using UnityEngine;

namespace Eltato.SceneObjects.Obstacles
{
	public class Lava : Trap
	{
		private void Awake()
		{
			SetDamage(GameSettings.SceneObjects.LavaDamageData, false);
		}
	}
}
