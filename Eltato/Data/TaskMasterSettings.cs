/*
 * Tuning for the temple taskmaster: its attack damage, patrol and follow speed ranges, attack
 * distance, retreat time, cooldown, and wait time after death. Field initializers only seed newly
 * created assets; saved assets keep their own values.
 */
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Temple/TaskMaster",
        fileName = "TaskMaster")]
    public class TaskMasterSettings : EnemyData
    {
        [Header("Attack")]
        public BattleSystem.DamageData AttackDamageData;

        [VectorSlider(.5f, 3f)]
        public Vector2 PatrolSpeedRange = new Vector2(1, 2);

        [VectorSlider(.5f, 3f)]
        public Vector2 FollowSpeedRange = new Vector2(1.5f, 2.5f);

        [Range(.5f, 2.5f)]
        public float AttackDistance = 2;
        [Range(.2f, 2f)]
        public float RetreatTime = .5f;
        [Range(0, 3)]
        public float Cooldown = 1.5f;

        [Header("Death")]
        [Range(1f, 7f)]
        public float DeathWaitTime = 3f;
    }
}
