/*
 * Sets the agent transform's world rotation to the given angle in degrees about the given axis,
 * replacing any earlier rotation rather than adding to it.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace Eltato.NodeCanvas.Rituals
{
    [Category("Eltato/Rituals/Wheel")]
    [Description("Set Rotation Angle")]
    public class SetRotationAngle : ActionTask<Transform>
    {
        public BBParameter<Vector3> axis;
        public BBParameter<float> angle;
        
        protected override void OnExecute()
        {
            agent.rotation = Quaternion.AngleAxis(angle.value, axis.value);
            EndAction(true);
        }
    }
}
