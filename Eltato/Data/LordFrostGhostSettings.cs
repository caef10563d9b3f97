/*
 * Lord frost ghost tuning on the shared ghost settings: ice damage, a ground check distance, a
 * spike lifetime, the delay between casts, and the number and spacing of spikes.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data {
    [CreateAssetMenu (menuName = "Scriptable Objects/Settings Areas/Cave/LordFrostGhost", fileName = "LordFrostGhost")]
    public class LordFrostGhostSettings : BaseGhostSettings {
        public DamageData IceDamage;

        [Range (.2f, 10f)]
        public float CheckGroundDistance = 5f;

        [Range (0.3f, 5f)]
        public float IceSpikeLifetime = 1f;

        [Range (0.1f, 3f)]
        public float TimeBetweenCasts = .4f;

        [Range (0, 10f)]
        public int SpikesAmount = 2;

        [Range (0, 3f)]
        public float SpikesDistance = 0.75f;
    }
}
