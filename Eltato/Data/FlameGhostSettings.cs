/*
 * Fireball tuning for the flame ghost on top of the shared ghost settings: damage, a speed slider
 * from 2 to 10, a lifetime slider from 5 to 15 (default 10) and a cast time.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data {
    [CreateAssetMenu (menuName = "Scriptable Objects/Settings Areas/Cathedral/FlameGhost", fileName = "FlameGhost")]
    public class FlameGhostSettings : BaseGhostSettings {
        public DamageData FireballDamageData;

        [Range (2f, 10f)]
        public float FireballSpeed = 6f;

        [Range (5f, 15f)]
        public float FireballLifetime = 10;

        [Range (0.1f, 3f)]
        public float CastTime = 2f;
    }
}
