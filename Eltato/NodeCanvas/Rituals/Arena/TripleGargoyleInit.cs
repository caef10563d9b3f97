/*
 * Copies the triple gargoyle trigger time from the general game settings into a blackboard float
 * and ends successfully in the same execution.
 */
using Eltato.Data;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Eltato.NodeCanvas.Rituals.Arena
{
    [Category("Eltato/Rituals")]
    [Description("Get Triple Gargoyle Init parameters")]
    public class TripleGargoyleInit : ActionTask
    {
        public BBParameter<float> triggerTime;

        protected override void OnExecute()
        {
            triggerTime.value = GameSettings.General.TripleGargoyleTriggerTime;
            EndAction(true);
        }
    }
}
