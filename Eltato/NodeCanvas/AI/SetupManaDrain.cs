/*
 * Copies each blackboard setting onto the matching property of the ManaDrain agent. It then ends
 * successfully inside the same execute call, so it never reaches an update.
 */
using Eltato.AI;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    [Category("Eltato/AI")]
    public partial class SetupManaDrain : ActionTask<ManaDrain>
    {
        public BBParameter<Transform> owner;
        public BBParameter<Vector2> orbManaPercentAmount;
        public BBParameter<float> spawnOrbsTime;
        public BBParameter<float> orbSpeed;
        public BBParameter<float> orbRotationSpeed;
        public BBParameter<float> orbDisappearDistance;
        public BBParameter<float> duration;

        protected override void OnExecute()
        {
            // The assignments happen before EndAction, so every value is in place by the time the
            // task reports success.
            agent.Owner = owner.value;
            agent.OrbManaPercentAmount = orbManaPercentAmount.value;
            agent.SpawnOrbsTime = spawnOrbsTime.value;
            agent.OrbSpeed = orbSpeed.value;
            agent.OrbRotationSpeed = orbRotationSpeed.value;
            agent.OrbDisappearDistance = orbDisappearDistance.value;
            agent.Duration = duration.value;
            EndAction(true);
        }
    }
}
