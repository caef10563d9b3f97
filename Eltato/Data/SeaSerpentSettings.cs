/*
 * Cave sea serpent tuning asset: a wait before returning, a growl time pair, the rectangle size
 * for new positions, a speed, and death timing between body parts.
 */
using UnityEngine;

namespace Eltato.Data {
    [CreateAssetMenu (menuName = "Scriptable Objects/Settings Areas/Cave/SeaSerpent", fileName = "SeaSerpent")]
    public class SeaSerpentSettings : EnemyData {
        [Range (.1f, 1)]
        public float ReturnNextPositionWaitTime = .5f;

        [VectorSlider (1, 10f)]
        public Vector2 GrowlTimeRange = new Vector2 (3, 8);

        [VectorSlider (.1f, 3f)]
        public Vector2 NewPositionRectSize = new Vector2 (2, 2);

        [Range (1, 5)]
        public float Speed = 3f;

        [Range (0.05f, 0.2f)]
        public float DeathTimeBetweenParts = 0.2f;

        [Range (5, 20)]
        public int BodyPartsListDistance = 10;
    }
}
