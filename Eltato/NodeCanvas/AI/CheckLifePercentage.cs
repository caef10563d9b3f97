/*
 * Condition node that compares the agent's current-to-max health ratio with a 0–100 blackboard
 * percentage, using the selected comparison.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using Eltato.BattleSystem;

namespace Eltato.NodeCanvas.AI {

	[Category("Eltato/AI")]
	[Description("Compare the current health")]
	public class CheckLifePercentage : ConditionTask<IDamageable> {
        public CompareMethod checkType = CompareMethod.LessOrEqualTo;
        [SliderField(0,100)]public BBParameter<float> percentage;

		protected override string info{
			get {return "Health Percentage" + OperationTools.GetCompareString(checkType) + percentage?.ToString();}
		}

		protected override bool OnCheck() {
			// Both sides are fractions: 30 of 120 health gives 0.25, and a percentage of 25
			// becomes 0.25, so LessOrEqualTo passes.
			return OperationTools.Compare((float)agent.CurrentHealth / (float)agent.MaxHealth, percentage.value / 100f, checkType, 0f);
		}
	}
}
