/*
 * Copies the cave ritual damage percentage from the general game settings into a blackboard float
 * for the graph, then ends successfully in the same execution without touching any other state.
 */
using Eltato.Data;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using HeaderAttribute = ParadoxNotion.Design.HeaderAttribute;

namespace Eltato.NodeCanvas.Rituals
{
    [Category("Eltato/Rituals/Wheel")]
    [Description("Initiates Cave Ritual values")]
    public class CaveRitualInit : ActionTask
    {
        [Header("Out Values")]
        public BBParameter<float> damagePercentage;

        protected override void OnExecute()
        {
            damagePercentage.value = GameSettings.General.CaveRitualDamagePercentage;
            EndAction(true);
        }
    }
}
