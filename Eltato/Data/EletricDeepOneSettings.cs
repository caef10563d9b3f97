/*
 * Shock-attack tuning for the electric deep one, built on the shared deep one base: shock damage,
 * a reach slider from 0.5 to 6 (default 1.2) and a cooldown.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data {
    [CreateAssetMenu (menuName = "Scriptable Objects/Settings Areas/Cathedral/EletricDeepOne", fileName = "EletricDeepOne")]
    public class EletricDeepOneSettings : BaseDeepOneSettings {
        public DamageData ShockDamage;

        [Range (0.5f, 6f)]
        public float ShockDistance = 1.2f;

        [Range (0, 6f)]
        public float ShockCooldown = 3;
    }
}
