/*
 * Spit-attack tuning for the small spider: damage, a minimum distance slider, a vertical speed
 * pair, a horizontal speed and a cooldown, with the same names and defaults as the deep one's spit
 * fields.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data {
    public partial class SmallSpiderSettings : EnemyData {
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
