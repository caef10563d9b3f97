/*
 * Action task that removes a share of the player's current gold, rounded down, then succeeds
 * immediately.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Eltato.Player.References;

namespace Eltato.NodeCanvas.Player.Inventory
{
    [Category("Eltato/Player/Inventory")]
    [Description("Subtract player's gold amount by percentage.")]
    public class CollectPlayerGoldPercentage : ActionTask
    {
        public BBParameter<float> percentage;
        protected override string info => $"{name}: {percentage}";

        protected override void OnExecute()
        {          
            // Flooring means a percentage of 0.5 on 15 gold removes 7, and any share under one
            // coin asks RemoveGold for zero.
            PlayerReference.Inventory.RemoveGold(Mathf.FloorToInt(PlayerReference.Inventory.Gold * percentage.value));
            EndAction(true);
        }
    }
}
