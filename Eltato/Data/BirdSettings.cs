/*
 * Bird enemy tuning asset that extends EnemyData with follow, patrol, attack, fall, disappear and
 * trail values edited in the inspector. Range limits apply only to inspector sliders, not to
 * values assigned from code.
 */
using Eltato.Effects;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/FloatLands/Bird", fileName = "Bird")]
    public class BirdSettings : EnemyData
    {
        [Range(3.5f, 9f)] public float StartFollowDistance = 5f;
        [Range(1f, 4f)] public float StopFollowExtraDistance = 2f;
        [Range(0f, 10f)] public float CooldownTime = 5f;
        /// <summary>
        /// The default curve rises from 0 at time 0 to 1 at time 1. Keys built from time and value
        /// alone have zero tangents, so it eases in and out rather than climbing linearly.
        /// </summary>
        public AnimationCurve PatrolCurve = new AnimationCurve(new Keyframe(0f,0f),new Keyframe(1f,1f));
        [Range(1f, 5f)] public float MoveTime = 2.5f;
        [Range(0.2f, 3f)] public float PatrolRadius = 2f;
        [Range(0f, 3f)] public float IdleTime = 1.5f;
        [VectorSlider(2f, 5f)] public Vector2 FollowSpeedRange = new Vector2(2f, 3f);
        [Range(1.2f, 3.5f)] public float AverageBirdHeight = 2.5f;
        [Range(1f, 3.5f)] public float AverageBirdXDistance = 2f;
        [Range(0f, 1f)] public float RandomPositionRadius = .2f;
        [Range(1f, 3f)] public float ScreamParticlesDuration = 2f;
        [Range(3f, 10f)] public float AttackSpeed = 5f;
        [Range(3f, 10f)] public float AttackDistance = 5f;
        [Range(.5f, 3f)] public float FallGravity = 1f;
        [Range(5f, 20f)] public float DisappearTime = 10f;

        [Header("Trail")]
        public TrailData TrailData = new TrailData(0.075f, 1f, 1f);
    }
}
