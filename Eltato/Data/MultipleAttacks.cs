/*
 * Special move built from a hitbox prefab used over a duration at a strike frequency, with its own
 * damage and a dust effect.
 */
using System;
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data
{
    public class MultipleAttacks : SpecialMove
    {
        public override PlayerDamageData PlayerDamage => damageData;
        [Range(.1f, 5f)] public float duration = 1f;
        [Range(.02f, 1f)] public float strikeFrequency = .2f;
        
        public HitBox attackPrefab;
        public Transform dustEffect;
        public PlayerDamageData damageData;
    }
}
