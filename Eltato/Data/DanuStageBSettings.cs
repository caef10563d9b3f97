/*
 * Tuning asset for the stage B boss in the cathedral area. It holds damage entries for four
 * attacks and shared idle and move values, then one inspector group per attack. Each attack group
 * opens with a chance percentage on a 0-100 slider, followed by that attack's timings, speeds and
 * counts, and a trail entry closes the list. The fields carry only defaults and inspector hints
 * and have no logic of their own.
 */
using Eltato.BattleSystem;
using Eltato.Effects;
using UnityEngine;

namespace Eltato.Data {
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Cathedral/Danu Stage B", fileName = "DanuStageB")]
    public class DanuStageBSettings : EnemyData {
        public DamageData ThornsDamage;
        public DamageData HorizontalRayDamage;
        public DamageData FollowerSphereDamage;
        public DamageData BombDamage;
        public float IdleTime = 1f;
        public float MoveSpeed = 15;

        [Header ("Curve Movement")]
        public float curveMovementDuration = 1f;

        [Range (0, 10)]
        public float CurveMovementYTargetOffset = 4;

        [VectorSlider (0, 10)]
        public Vector2 CurveMovementMoveAreaSize = new Vector2 (3f, 2f);

        /// <summary>
        /// AnimationCurve with keys (0,0), (0.4,0.5) and (1,1), so Evaluate(0.4) returns 0.5. The Y
        /// curve below reaches 0.5 later, at 0.6, so for the same input the X curve runs ahead of
        /// Y.
        /// </summary>
        public AnimationCurve CurveMovementXSpeed = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.4f, 0.5f, Mathf.Sqrt(3), Mathf.Sqrt(3)), new Keyframe(1f, 1f));
        public AnimationCurve CurveMovementYSpeed = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.6f, 0.5f, Mathf.Sqrt(3), Mathf.Sqrt(3)), new Keyframe(1f, 1f));

        [Header ("Thorns")]
        [Range (0f, 100)]
        public float ThornsChance = 10f;

        public float ThornsHeadMoveSpeed = 3;

        [Space]
        public float ThornParticlesTime = 1;

        public float ThornsDelayAfterParticles = 1;

        public float ThornsDuration = 1;

        public float ThornsDelayNextAttack = 1;
        public int ThornsAttacks = 3;

        [Space]
        public int ThornsInitialVertical = 6;

        public float ThornsVerticalSpacing = 1;
        public int ThornsVerticalPoints = 10;
        public int ThornsVerticalIncrement = 1;

        [Space]
        public int ThornsInitialHorizontal = 10;

        public float ThornsHorizontalSpacing = 1;
        public int ThornsHorizontalPoints = 20;
        public int ThornsHorizontalIncrement = 2;

        [Header ("Horizontal Ray")]
        [Range (0f, 100)]
        public float HorizontalRayChance = 30f;

        public float HorizontalRayMoveSpeed = 2;
        public float HorizontalRayChargeDuration = 1.5f;

        [Header ("Follower Sphere")]
        [Range (0f, 100)]
        public float FollowerSphereChance = 30f;

        public float FollowerSphereDelayToAttack = 0.3f;
        public float FollowerSphereSpeed = 3;
        public float FollowerSphereDuration = 4;
        public float FollowerSphereDelayAfterAttack = 2;

        [Header ("Bomb Rain")]
        [Range (0f, 100)]
        public float BombRainChance = 30f;

        public float BombRainMoveSpeed = 2;

        public float BombGravity = 3f;
        public float BombSpeed = 2;
        public float BombFrequency = 0.8f;

        [Header ("VFX")]
        public TrailData TrailData = new TrailData (0.1f, 0.2f, 1f);
    }
}
