/*
 * Ice-spike tuning for the cave frost ghost, added to the shared ghost settings: ice damage, a
 * ground check distance, and sliders for cast time and spike lifetime.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data {
    [CreateAssetMenu (menuName = "Scriptable Objects/Settings Areas/Cave/FrostGhost", fileName = "FrostGhost")]
    public class FrostGhostSettings : BaseGhostSettings {
        public DamageData IceDamage;

        [Range (.2f, 10f)]
        public float CheckGroundDistance = 5f;

        [Range (0.1f, 3f)]
        public float CastTime = 2f;

        [Range (0.3f, 5f)]
        public float IceSpikeLifetime = 1f;
    }
}
