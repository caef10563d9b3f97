/*
 * Special move built from a hitbox prefab, a duration, a damage cooldown, its own damage and a
 * dust effect; only the duration has an inspector range.
 */
using System;
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data
{
    public class SpinAttack : SpecialMove
    {
        public override PlayerDamageData PlayerDamage => playerDamage;
        [Range(.1f, 5f)] public float duration = 1f;
        public float damageCooldown = .3f;
        
        public HitBox attackPrefab;
        public Transform dustEffect;
        public PlayerDamageData playerDamage;
    }
}
