/*
 * Groups three combat hitboxes so that one call hands the damage getter or the attacker to all of
 * them, and one index chooses which hitbox to toggle.
 */
using System;
using System.Collections.Generic;
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Player
{
	[Serializable]
	public class EquippedHitbox
	{
		[SerializeField]
		private PlayerCombatHitbox first;
		[SerializeField]
		private PlayerCombatHitbox second;
		[SerializeField]
		private PlayerCombatHitbox third;

		private readonly List<PlayerCombatHitbox> hitboxes = new();

		public void SetDamageGetter(Func<Damage> playerDamage)
		{
			hitboxes.Add(first);
			hitboxes.Add(second);
			hitboxes.Add(third);


			foreach (var equippedHitbox in hitboxes)
				equippedHitbox.SetDamageGetter(playerDamage);
		}

		public void SetAttacker(IAttacker attacker)
		{
			first.SetAttacker(attacker);
			second.SetAttacker(attacker);
			third.SetAttacker(attacker);
		}

		/// <summary>
		/// Index 0 to 2 maps to first, second and third in the list that SetDamageGetter fills, so
		/// SetDamageGetter must run before this.
		/// </summary>
		public void SetActiveHitBox(bool enable, int index)
		{
			hitboxes[index].gameObject.SetActive(enable);
		}
	}
}
