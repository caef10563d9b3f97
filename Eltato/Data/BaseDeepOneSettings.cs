/*
 * Abstract tuning base that holds attack damage, patrol and follow speed bounds, and a stop-follow
 * distance. It also holds values for a rolling head and a falling body on death: velocities, spin
 * torque and time until disappearing. Only concrete subclasses can be instantiated.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data
{
    public abstract class BaseDeepOneSettings : EnemyData
    {
        [Header("Attack Damage")]
        public DamageData AttackDamage;

        public Vector2 PatrolSpeedRange = new Vector2(2,2.8f);
        public Vector2 FollowSpeedRange = new Vector2(3,4);
        [Range(5, 20)]
        public float StopFollowDistance = 10f;

        [Header("Head Roll")]
        [Range(0.05f, 5)]
        public float HeadSpinTorque = 0.1f;
        [VectorSlider(0f, 6f)]
        public Vector2 HeadVelocity = new Vector2(3,2);

        [Header("Body Death")]
        [VectorSlider(0f, 6f)]
        public Vector2 BodyVelocity = new Vector2(2,3);
        [Range(0, 10)]
        public float TimeUntilDisappear = 3;
    }
}
