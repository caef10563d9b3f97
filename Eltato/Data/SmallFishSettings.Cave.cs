/*
 * Holds the SmallFish enemy's patrol speed, attack cooldown, jump speed range and gravity values
 * as a Create-menu asset, with its fields named in lower camel case.
 */
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Cave/SmallFish", fileName = "SmallFish")]
    public partial class SmallFishSettings : EnemyData
    {
        [Header("General Settings")]
        [Range(0.1f, 2f)] public float patrolSpeed = 1f;
        [Range(1f, 10f)] public float attackCooldown = 4f;

        public Vector2 jumpSpeedRange = new Vector2(3, 6);
        [Range(1, 3)] public float jumpGravity = 1f;
        /// <summary>
        /// Both of these sliders stay negative, from -10 to -1 and from -5 to -2.
        /// </summary>
        [Range(-10, -1)] public float maxFallVelocity = -7f;
        [Range(1f, 10f)] public float fallGravity = 1f;
        [Range(-5, -2)] public float bouyanceGravity = -3;
    }
}
