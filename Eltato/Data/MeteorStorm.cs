/*
 * Special move that launches meteor projectiles with their own damage, set by a direction,
 * frequency, duration, velocity, an offset, a throw interval and three start positions relative to
 * the player.
 */
using System;
using Eltato.BattleSystem;
using Eltato.Projectiles;
using UnityEngine;

namespace Eltato.Data
{
    public class MeteorStorm : SpecialMove
    {
        public override PlayerDamageData PlayerDamage => playerDamage;
        public Vector2 Direction;
        
        [Range(.1f, 5f)] public float Frequency = 1f;
        [Range(.02f, 50f)] public float Duration = 0.2f;
        [Range(.02f, 50f)] public float Velocity = 0.2f;
        
        [Range(-5, 5)] public float offset = 0;
        [Range(0, 5f)] public float deltaTimeToThrow = .2f;

        /// <summary>
        /// New assets space the three meteors 3 units apart at height 5, with x at 1, 4 and 7.
        /// </summary>
        [Tooltip("Position of first meteor relative to player")]public Vector2 firstMeteorPosition = new Vector2(1, 5);
        [Tooltip("Position of second meteor relative to player")]public Vector2 secondMeteorPosition = new Vector2(4, 5);
        [Tooltip("Position of third meteor relative to player")]public Vector2 thirdMeteorPosition = new Vector2(7, 5);
        
        public LifetimeProjectile meteor;
        public PlayerDamageData playerDamage;
    }
}
