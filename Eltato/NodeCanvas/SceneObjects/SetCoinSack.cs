/*
 * Gives the agent coin a random velocity and sets its sack amount from the blackboard, then ends
 * successfully at once.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Eltato.SceneObjects;

namespace Eltato.NodeCanvas.SceneObjects
{
	[Category("Eltato/Instantiate")]
	[Description("Set the CoinSack amount.")]

	public class SetCoinSack : ActionTask<Coin>
	{
		public BBParameter<int> coinsAmount;

		/// <summary>
		/// Shows the configured amount on the node in the graph editor.
		/// </summary>
		protected override string info => $"Set CoinSack to {coinsAmount}";

		protected override void OnExecute()
		{
			agent.AddRandomVelocity();
			agent.SetSackAmount(coinsAmount.value);
			EndAction(true);
		}
	}
}
