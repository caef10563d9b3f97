/*
 * Meteor mage tuning asset for the cathedral, laid out in inspector groups. The groups hold shot
 * and meteor damage with a material reference, follow distances and movement curves, shot timings,
 * two knockback groups, meteor spawn and timing, return to idle point, death motion and a death
 * trail. The two knockback groups share one layout of distance, time and curve: the first sits
 * under the attack heading, the second under the shot heading.
 */
using Eltato.BattleSystem;
using Eltato.Effects;
using UnityEngine;

namespace Eltato.Data {
    [CreateAssetMenu (menuName = "Scriptable Objects/Settings Areas/Cathedral/MeteorMage", fileName = "MeteorMage")]
    public class MeteorMageSettings : EnemyData {
        [Header ("Shot Attack")]
        public DamageData ShotAttackDamageData;

        [Header ("Meteor Attack")]
        public DamageData MeteorAttackDamageData;

        public Material Material;

        [Range (2, 6)]
        public float StartFollowDistance = 4;

        [Range (0, 2f)]
        public float ChaseRangeExtraDistance = 2;

        [Range (0, 2f)]
        public float UpdateFlipTimer = 0.5f;

        [Header ("Follow")]
        public AnimationCurve CurveX = new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.4f, 0.5f, Mathf.Sqrt (3), Mathf.Sqrt (3)), new Keyframe (1f, 1f));
        public AnimationCurve CurveY = new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.6f, 0.5f, Mathf.Sqrt (3), Mathf.Sqrt (3)), new Keyframe (1f, 1f));

        [VectorSlider (0f, 1)]
        public Vector2 AreaOffset = new Vector2 (0f, 1);

        [VectorSlider (0.1f, 10)]
        public Vector2 MoveAreaSize = new Vector2 (5f, 1);

        [Range (1, 5f)]
        public float MoveTime = 3;

        [Range (0.1f, 6f)]
        public float ShotCooldown = 3;

        [Range (0.5f, 10)]
        public float ShotDuration = 5;

        [Range (0.5f, 10)]
        public float ShotSpeed = 2;

        [Range (0.5f, 10)]
        public float ShotCastTime = 2;

        [Header ("Shot Attack Knockback")]
        [Range (0.5f, 4)]
        public float KnockbackDistance = 2;

        [Range (0.5f, 4)]
        public float KnockbackTime = 1;

        /// <summary>
        /// Leaves (0,0) with slope sqrt(3) and ends flat at (1,1), so values rise fastest near time
        /// 0 and level off at 1. ShotKnockbackCurve below uses the same keys.
        /// </summary>
        public AnimationCurve KnockbackCurve = new AnimationCurve (new Keyframe (0, 0, Mathf.Sqrt (3), Mathf.Sqrt (3)), new Keyframe (1f, 1f));

        [Header ("Shot Knockback")]
        [Range (0.1f, 4)]
        public float ShotKnockbackDistance = 1;

        [Range (0.5f, 4)]
        public float ShotKnockbackTime = 1;

        public AnimationCurve ShotKnockbackCurve = new AnimationCurve (new Keyframe (0, 0, Mathf.Sqrt (3), Mathf.Sqrt (3)), new Keyframe (1f, 1f));

        [VectorSlider (5, 20)]
        public Vector2 MeteorSpawnDistance = new Vector2 (8, 8);

        [VectorSlider (0.5f, 8)]
        public Vector2 MeteorSpawnAreaSize = new Vector2 (3, 3);

        [Range (0f, 100)]
        public float MeteorChance = 30f;

        [Range (1, 10)]
        public float MeteorSpeed = 5;

        [Range (1, 10)]
        public int MeteorsAmount = 5;

        [Range (.5f, 8)]
        public float MeteorCastTime = 4;

        [Range (.1f, 20f)]
        public float MeteorCooldown = 10;

        [Range (.1f, 2f)]
        public float TimeBetweenMeteors = .5f;

        [Header ("Return to Idle Point")]
        [Range (1, 5)]
        public float ReturnSpeed = 1.5f;

        [Range (0, 10)]
        public float WaitTime = 5;

        [Header ("Death")]
        [Range (0f, 10f)]
        public float DeathSpeed = 5f;

        [Range (.1f, 3)]
        public float DeathGravity = 1;

        [Range (0f, 10)]
        public float DisappearTime = 5;

        [Header ("Death Trail Generator")]
        public TrailData TrailData = new TrailData (0.075f, 1, 1f);
        /// <summary>
        /// Slider from 0.01 to 0.5; its default of 0.075 equals the first argument passed to
        /// TrailData above.
        /// </summary>
        [Range (0.01f, 0.5f)]
        public float TrailFrequency = 0.075f;

        [Range (0.5f, 1)]
        public float EffectDuration = 1;
    }
}
