/*
 * Tribal woman tuning asset that extends BaseAxeEnemySettings with a patrol speed pair, death jump
 * velocity ranges, a despawn delay and trail data for the death effect.
 */
using Eltato.BattleSystem;
using Eltato.Effects;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/FloatLands/TribalWoman", fileName = "TribalWoman")]
    public class TribalWomanSettings : BaseAxeEnemySettings
    {
        [VectorSlider(.5f, 4f)] public Vector2 PatrolSpeedRange = new Vector2(1f, 2f);

        [Header("Death")]
        public Vector2 DeathJumpVelocityXRange = new Vector2(2f, 3f);
        public Vector2 DeathJumpVelocityYRange = new Vector2(.5f, 1.5f);
        [Range(1f, 5f)] public float TimeBeforeDespawn = 3f;

        [Header("Death Trail")]
        public TrailData TrailData = new TrailData(0.075f, 1f, 1f);
    }
}
