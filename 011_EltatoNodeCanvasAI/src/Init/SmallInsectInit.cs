using Eltato.NodeCanvas.AI;
using UnityEngine;
using Eltato.Data;

namespace Eltato.NodeCanvas.AI.Init
{
    /// <summary>
    /// Start-up for the SmallInsect; it only copies values across.
    /// </summary>
    public class SmallInsectInit : InitEnemy
    {
        protected override EnemyData Init()
        {
            SmallInsectSettings settings = GameSettings.Areas.Forest.SmallInsect;
            SetupVariables(settings);
            return settings;
        }

        private void SetupVariables(SmallInsectSettings settings)
        {
            startFollowDistance.value = settings.StartFollowDistance;
            // The chase extra distance is stored on its own and not added to the start distance
            // here, unlike the Bird.
            chaseRangeExtraDistance.value = settings.ChaseRangeExtraDistance;
            collisionDistance.value = settings.CollisionDistance;
            PatrolAreaRadius.value = settings.PatrolAreaRadius;
            ReturnToOriginSpeed.value = settings.ReturnToOriginSpeed;
            patrolWaitTime.value = settings.PatrolWaitTime;
            patrolMoveTime.value = settings.PatrolMoveTime;
            closeToPlayerMoveTime.value = settings.CloseToPlayerMoveTime;
            farFromPlayerMoveTime.value = settings.FarFromPlayerMoveTime;
            areaOffset.value = settings.AreaOffset;
            // The settings field MoveAreaSize goes into the moveArea variable.
            moveArea.value = settings.MoveAreaSize;
            escapeAreaOffset.value = settings.EscapeAreaOffset;
            escapeMoveAreaSize.value = settings.EscapeMoveAreaSize;
            curveX.value = settings.CurveX;
            curveY.value = settings.CurveY;
        }
    }
}
