/*
 * Special move with no damage of its own; it holds shield and summon effect prefabs, a spawn delay
 * in frames and a mana drain rate.
 */
using System;
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data
{
    public class MagicShield : SpecialMove
    {
        public override PlayerDamageData PlayerDamage => null;

        public Transform shieldEffectPrefab;
        public Transform summonEffectPrefab;

        [Range(0, 20)] public int framesTillMagicShieldSpawn = 7;
        [Range(0.01f, 200f)] public int manaLossPerSecond = 50;
    }
}
