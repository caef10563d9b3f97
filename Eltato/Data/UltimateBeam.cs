/*
 * Special move that uses a beam hitbox with its own damage; the inspector keeps its duration at or
 * above the 1.75 default.
 */
using System;
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data
{
    public class UltimateBeam : SpecialMove
    {
        public override PlayerDamageData PlayerDamage => playerDamage;
        
        [Range(1.75f, 10f)]
        public float Duration = 1.75f;
        
        public HitBox beamPrefab;
        public PlayerDamageData playerDamage;
    }
}
