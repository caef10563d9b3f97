/*
 * Adds fireball damage, minimum distance, cooldown, speed and lifetime on top of the values
 * inherited from BaseDeepOneSettings, with its own Create-menu entry.
 */
using UnityEngine;
using Eltato.BattleSystem;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Eltato/FlameDeepOne",
         fileName = "FlameDeepOne")]
    public class FlameDeepOneSettings : BaseDeepOneSettings
    {
        public DamageData FireballDamage;

        [Range(2, 6)] public float FireballMinDistance = 3.5f;
        [Range(0, 6)] public float FireballCooldown = 3;
        [Range(2, 10)] public float FireballSpeed = 5;
        [Range(1, 8)] public float FireballLifetime = 3.5f;
    }
}
