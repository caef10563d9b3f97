/*
 * Condition task that passes only while PlayerReference reports that the player can see
 * corruption.
 */
using Eltato.Player.References;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Eltato.NodeCanvas.Player.Inventory
{
    [Category("Eltato/Player/Inventory")]
    public class CheckCorruption : ConditionTask
    {
        protected override bool OnCheck()
        {
            return PlayerReference.CanSeeCorruption;
        }
    }
}
