/*
 * Copies the small insect's follow, patrol, escape and movement-curve tuning from the Forest area
 * of GameSettings into blackboard parameters. It then returns the settings to the base class as
 * EnemyData.
 */
using Eltato.NodeCanvas.AI;
using UnityEngine;
using Eltato.Data;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI.Init
{
    public class SmallInsectInit : InitEnemy
    {
        public BBParameter<float> startFollowDistance;
        /// <summary>
        /// This is kept as a raw extra distance. Unlike the bird, no total chase distance is
        /// computed here, so the graph receives the start distance and the extra separately.
        /// </summary>
        public BBParameter<float> chaseRangeExtraDistance;
        public BBParameter<float> collisionDistance;
        public BBParameter<float> PatrolAreaRadius;
        public BBParameter<float> ReturnToOriginSpeed;
        public BBParameter<float> patrolWaitTime;
        public BBParameter<float> patrolMoveTime;
        public BBParameter<float> closeToPlayerMoveTime;
        public BBParameter<float> farFromPlayerMoveTime;
        public BBParameter<Vector2> areaOffset;
        public BBParameter<Vector2> moveArea;
        public BBParameter<Vector2> escapeAreaOffset;
        public BBParameter<Vector2> escapeMoveAreaSize;
        public BBParameter<AnimationCurve> curveX;
        public BBParameter<AnimationCurve> curveY;

        protected override EnemyData Init()
        {
            SmallInsectSettings settings = GameSettings.Areas.Forest.SmallInsect;
            SetupVariables(settings);
            return settings;
        }

        /// <summary>
        /// Every value is a direct copy with no arithmetic, so the blackboard holds exactly the
        /// numbers from the settings.
        /// </summary>
        private void SetupVariables(SmallInsectSettings settings)
        {
            startFollowDistance.value = settings.StartFollowDistance;
            chaseRangeExtraDistance.value = settings.ChaseRangeExtraDistance;
            collisionDistance.value = settings.CollisionDistance;
            PatrolAreaRadius.value = settings.PatrolAreaRadius;
            ReturnToOriginSpeed.value = settings.ReturnToOriginSpeed;
            patrolWaitTime.value = settings.PatrolWaitTime;
            patrolMoveTime.value = settings.PatrolMoveTime;
            closeToPlayerMoveTime.value = settings.CloseToPlayerMoveTime;
            farFromPlayerMoveTime.value = settings.FarFromPlayerMoveTime;
            areaOffset.value = settings.AreaOffset;
            // The moveArea parameter is filled from MoveAreaSize, so the blackboard name and the
            // settings name differ for the same value.
            moveArea.value = settings.MoveAreaSize;
            escapeAreaOffset.value = settings.EscapeAreaOffset;
            escapeMoveAreaSize.value = settings.EscapeMoveAreaSize;
            curveX.value = settings.CurveX;
            curveY.value = settings.CurveY;
        }
    }
}
