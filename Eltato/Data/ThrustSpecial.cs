/*
 * Special move defined by a dash speed, a delay after stopping and a damage frequency, each
 * range-limited in the inspector, plus its own damage.
 */
using System;
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data
{
    public class ThrustSpecial : SpecialMove
    {
        public override PlayerDamageData PlayerDamage => playerDamage;
        
        [Range(1f, 30f)]  public float dashSpeed = 15f;
        [Range(.05f, 3f)] public float delayAfterStop = .3f;
        [Range(.05f, 3f)] public float damageFrequency = .3f;
        
        public PlayerDamageData playerDamage;
    }
}
