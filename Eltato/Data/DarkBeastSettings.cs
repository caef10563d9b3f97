/*
 * Dark beast tuning asset: damage for its attack, a per-tentacle death wait on a 0.01-0.1 slider,
 * and an attack cooldown on a 0-10 slider.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data {
    [CreateAssetMenu (menuName = "Scriptable Objects/Settings Areas/Cathedral/DarkBeast", fileName = "DarkBeast")]
    public class DarkBeastSettings : EnemyData {
        public DamageData AttackDamageData;

        [Range (0.01f, 0.1f)]
        public float TentaclesDeathWaitTime = 0.05f;

        [Range (0f, 10f)]
        public float AttackCooldown = 3f;
    }
}
