/*
 * Spit-attack tuning for the cave deep one, layered on the shared deep one base settings: damage,
 * a minimum distance, a vertical speed pair, a horizontal speed and a cooldown.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data {
    [CreateAssetMenu (menuName = "Scriptable Objects/Settings Areas/Cave/DeepOne", fileName = "DeepOne")]
    public class DeepOneSettings : BaseDeepOneSettings {
        public DamageData SpitDamage;

        [Range (2, 6f)]
        public float SpitMinDistance = 3.5f;

        public Vector2 SpitSpeedYLimit = new Vector2 (1, 5);

        [Range (2, 9f)]
        public float SpitSpeedX = 6;

        [Range (0, 6f)]
        public float SpitCooldown = 3;
    }
}
