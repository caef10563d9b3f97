/*
 * Action task that copies the player's pivot, center, camera target and damageable transforms from
 * PlayerReference into four blackboard outputs, then completes immediately.
 */
using UnityEngine;
using Eltato.Player.References;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Eltato.NodeCanvas.Player
{
    [Category("Eltato/Player/General")]
    [Description("Return the Player Transform")]
    public class GetPlayerTransform : ActionTask
    {
        public BBParameter<Transform> playerPivot;
        public BBParameter<Transform> playerCenter;
        public BBParameter<Transform> playerCameraTarget;
        public BBParameter<Transform> damageableTransform;

        protected override void OnExecute()
        {
            // Each output is overwritten on every run, so later nodes read the references as they
            // were when this task executed.
            damageableTransform.value = PlayerReference.IDamageableTransform;
            playerPivot.value = PlayerReference.PlayerPivot;
            playerCenter.value = PlayerReference.PlayerCenter;
            playerCameraTarget.value = PlayerReference.PlayerCameraTarget;
            EndAction(true);
        }
    }
}
