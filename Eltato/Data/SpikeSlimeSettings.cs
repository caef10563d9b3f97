/*
 * Spike slime tuning: everything from the slime settings plus spike damage and a spike cooldown
 * slider from 0.1 to 6.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data {
    [CreateAssetMenu (menuName = "Scriptable Objects/Settings Areas/Cathedral/SpikeSlime", fileName = "SpikeSlime")]
    public class SpikeSlimeSettings : SlimeSettings {
        public DamageData SpikesDamage;

        [Range (0.1f, 6f)]
        public float SpikesCooldown = 3f;
    }
}
