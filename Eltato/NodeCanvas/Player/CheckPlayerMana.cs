/*
 * Condition task that compares the player's current MP against a blackboard value using the chosen
 * comparison, which defaults to greater-or-equal.
 */
using Eltato.Player.References;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace Eltato.NodeCanvas.Player
{
    [Category("Eltato/Player/General")]
    [Description("Check Player's current MP.")]
    public class CheckPlayerMana : ConditionTask
    {
        public BBParameter<float> value;
        public CompareMethod checkType = CompareMethod.GreaterOrEqualTo;

        protected override string info => $"Player Mana{ OperationTools.GetCompareString(checkType) }{value}";

        protected override bool OnCheck()
        {
            // Mana is read from PlayerReference on every check, so the result follows live
            // changes.
            return OperationTools.Compare(PlayerReference.Attributes.CurrentMP, value.value, checkType);
        }
    }
}
