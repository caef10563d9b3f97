/*
 * Vomit zombie tuning asset with vomit damage, a patrol speed pair, a grunt wait, Y and X vomit
 * speed pairs defaulting to (3, 6) and (1, 3), and a cooldown from 0.1 to 6.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Forest/VomitZombie", fileName = "VomitZombie")]
    public class VomitZombieSettings : EnemyData
    {
        public DamageData VomitDamage;

        [Header("General Settings")]
        public Vector2 PatrolSpeedRange = new Vector2(0.5f, 1f);
        [Range(3f, 10f)] public float GruntWaitTime = 4f;

        [Header("Vomit")]
        public Vector2 VomitSpeedYLimitRange = new Vector2(3f, 6f);
        public Vector2 VomitSpeedXRange = new Vector2(1f, 3f);
        [Range(.1f, 6f)] public float VomitCooldown = 3f;
    }
}
