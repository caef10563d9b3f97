/*
 * Special move that uses arrow hitboxes; its frequency, duration and velocity have no ranges or
 * defaults, so new assets start at zero.
 */
using Eltato.BattleSystem;
using Eltato.Projectiles;
using UnityEngine;

namespace Eltato.Data
{
    public class MultiplesArrows : SpecialMove
    {
        public float Frequency;
        public float Duration;
        public float Velocity;
        public HitBox Arrow;
        public Transform effects;
        
        public PlayerDamageData playerDamage;
        public override PlayerDamageData PlayerDamage => playerDamage;
    }
}
