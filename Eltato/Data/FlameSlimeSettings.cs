/*
 * Extends SlimeSettings, so a FlameSlime asset also carries MoveSpeed and RotationSpeed; it adds
 * fireball damage, speed ranges, cooldown and lifetime under its own Create-menu entry.
 */
using UnityEngine;
using Eltato.Effects;
using Eltato.BattleSystem;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Eltato/FlameSlime", fileName = "FlameSlime")]
    public class FlameSlimeSettings : SlimeSettings
    {
        public DamageData FireballDamage;

        public Vector2 FireballSpeedYLimitRange = new Vector2(3, 6);
        public Vector2 FireballSpeedXRange = new Vector2(1, 3);

        [Range(0.1f, 6)] public float FireballCooldown = 3;
        [Range(1, 8)] public float FireballLifetime = 5;
    }
}
