/*
 * Copies the forest wheel ritual settings into blackboard outputs, so that the wheel graph and
 * tasks such as CalculateSmoothAngle and ProcessPenalty can read them. It ends successfully in one
 * execution.
 */
using System.Collections.Generic;
using Eltato.Data;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using HeaderAttribute = ParadoxNotion.Design.HeaderAttribute;

namespace Eltato.NodeCanvas.Rituals
{
    [Category("Eltato/Rituals/Wheel")]
    [Description("Initiates Wheel Ritual values")]
    public class WheelRitualInit : ActionTask
    {
        [Header("Out Values")]
        public BBParameter<float> smoothnessOut;
        public BBParameter<float> maximumVelocityOut;
        public BBParameter<List<Sprite>> ritualSymbols;
        public BBParameter<float> interactionTime;
        public BBParameter<float> stopVelocityOffset;
        public BBParameter<List<Penalty>> penalties;
        
        protected override void OnExecute()
        {
            WheelRitualSettings settings = GameSettings.Areas.Forest.WheelRitual;

            smoothnessOut.value = settings.Smoothness;
            maximumVelocityOut.value = settings.MaximumVelocity;
            // The symbol and penalty lists are assigned by reference, so the blackboard shares the
            // same list objects held by the settings.
            ritualSymbols.value = settings.RitualSymbols;
            interactionTime.value = settings.InteractionTime;
            stopVelocityOffset.value = settings.StopVelocityOffset;
            penalties.value = settings.Penalties;
            
            EndAction(true);
        }
    }
}
