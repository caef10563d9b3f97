/*
 * Configures the Cathedral Bishop's behaviour graph from its settings. It copies the follow and
 * chase distances, the flee, idle and attack chances, the random move area with its curves, close
 * and throw attack timing, repositioning and scythe speed. It also fills the two hit boxes and
 * initialises the two trail generators. SetupVariables runs inside Init, before InitEnemy passes
 * the returned settings to the agent.
 */
using Eltato.Data;
using UnityEngine;
using Eltato.BattleSystem;
using Eltato.Effects;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI.Init
{
    public partial class BishopInit : InitEnemy
    {
        public BBParameter<float> startFollowDistance;
        public BBParameter<float> chaseRangeDistance;
        public BBParameter<float> FleeChance;
        public BBParameter<float> StayIdleChance;
        public BBParameter<float> CloseAttackChance;
        public BBParameter<float> ThrowAttackChance;
        public BBParameter<Vector2> MoveAreaSize;
        public BBParameter<Vector2> AreaOffset;
        public BBParameter<float> MoveTime;
        public BBParameter<AnimationCurve> CurveX;
        public BBParameter<AnimationCurve> CurveY;
        public BBParameter<float> CloseAttackCooldown;
        public BBParameter<float> DistanceFromPlayer;
        public BBParameter<float> CloseAttackAfterMoveTime;
        public BBParameter<AnimationCurve> CloseAttackCurve;
        public BBParameter<float> CloseAttackMoveDistance;
        public BBParameter<float> CloseAttackTime;
        public BBParameter<float> ThrowAttackCooldown;
        public BBParameter<float> NewPositionAngle;
        public BBParameter<float> NewPositionDistance;
        public BBParameter<float> ScytheSpeed;
        public BBParameter<HitBox> closeAttackHitBox;
        public BBParameter<HitBox> scytheHitBox;
        public BBParameter<TrailGenerator> bodyTrailGenerator;
        public BBParameter<TrailGenerator> scytheTrailGenerator;

        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.Cathedral.Bishop;

            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(BishopSettings settings)
        {
            startFollowDistance.value = settings.StartFollowDistance;
            // The chase range is stored as an absolute distance: the start distance plus an extra
            // margin. StartFollowDistance 6 with ChaseRangeExtraDistance 4 gives 10, and with a
            // non-negative margin the chase range is never shorter than the start distance.
            chaseRangeDistance.value = settings.StartFollowDistance + settings.ChaseRangeExtraDistance;

            FleeChance.value = settings.FleeChance;
            StayIdleChance.value = settings.StayIdleChance;
            CloseAttackChance.value = settings.CloseAttackChance;
            ThrowAttackChance.value = settings.ThrowAttackChance;

            MoveAreaSize.value = settings.MoveAreaSize;
            AreaOffset.value = settings.AreaOffset;
            MoveTime.value = settings.MoveTime;
            CurveX.value = settings.CurveX;
            CurveY.value = settings.CurveY;

            CloseAttackCooldown.value = settings.CloseAttackCooldown;
            DistanceFromPlayer.value = settings.DistanceFromPlayer;
            CloseAttackAfterMoveTime.value = settings.CloseAttackAfterMoveTime;
            CloseAttackCurve.value = settings.CloseAttackCurve;
            CloseAttackMoveDistance.value = settings.CloseAttackMoveDistance;
            CloseAttackTime.value = settings.CloseAttackTime;

            ThrowAttackCooldown.value = settings.ThrowAttackCooldown;
            
            NewPositionAngle.value = settings.NewPositionAngle;
            NewPositionDistance.value = settings.NewPositionDistance;

            ScytheSpeed.value = settings.ScytheSpeed;

            // Both hit boxes receive damage set up with the agent's transform through the HitBox +
            // operator; the close attack and the scythe use separate damage entries from the
            // settings.
            closeAttackHitBox.value += settings.CloseAttackDamageData.Setup(agent.transform);
            scytheHitBox.value += settings.ScytheAttackDamageData.Setup(agent.transform);

            // The trail generators are configured rather than copied: Init is called on the
            // instances the two parameters already hold, each with its own trail settings.
            bodyTrailGenerator.value.Init(settings.BodyTrail);
            scytheTrailGenerator.value.Init(settings.ScytheTrail);
        }
    }
}
