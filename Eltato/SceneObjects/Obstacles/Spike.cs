/*
 * A trap whose damage comes from the spikes entry in game settings.
 */
using Eltato.Data;
using UnityEngine;

namespace Eltato.SceneObjects.Obstacles
{
	public class Spike : Trap
	{
		private void Awake()
		{
			SetDamage(GameSettings.SceneObjects.SpikesDamageData, false);
		}
	}
}
