/*
 * Tribal warrior tuning asset with attack damage, patrol speeds, cooldown and idle time, forward
 * and backward step counts, and death values.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/FloatLands/TribalWarrior", fileName = "TribalWarrior")]
    public class TribalWarriorSettings : EnemyData
    {
        public DamageData AttackDamage;

        [VectorSlider(.1f, 5f)] public Vector2 PatrolSpeedRange = new Vector2(1f, 1.5f);
        [Range(.1f, 5f)] public float Cooldown = 3f;
        [Range(1f, 5f)] public float IdleTime = 1f;

        [Tooltip("Minimal distance to move torwards the player.")]
        public float PlayerMinDistance = 1.2f;

        [Header("Forward Steps")]
        [Range(1, 9)] public int MinSteps = 2;
        [Range(1, 9)] public int MaxSteps = 5;

        [Header("Backward Steps")]
        [Range(1, 9)] public int MinStepsBack = 3;
        [Range(1, 9)] public int MaxStepsBack = 7;

        [Header("Death")]
        [Range(-20f, 20f)] public float HeadSpinTorque = -5f;
        [Range(1f, 5f)] public float DeathWaitTime = 3f;
    }
}
