/*
 * Converts a wheel angle into the index of the wheel segment it points at by calling
 * Wheel.GetCurrentIndex, and writes the result to a blackboard integer in one execution.
 */
using Eltato.SceneObjects.WheelRitual;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Eltato.NodeCanvas.Rituals
{
    [Category("Eltato/Rituals/Wheel")]
    [Description("Gets result index based on the current angle")]
    public class GetWheelIndexByAngle : ActionTask
    {
        public BBParameter<float> inAngle;
        public BBParameter<int> outIndex;
        
        protected override void OnExecute()
        {
            outIndex.value = Wheel.GetCurrentIndex(inAngle.value);
            EndAction(true);
        }
    }
}
