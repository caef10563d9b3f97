using Eltato.Level;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Eltato.NodeCanvas.GameController
{
    [Category("Eltato/Game Manager")]
    [Description("Check last map player was at.")]
    public class CheckPreviousRoom : ConditionTask
    {
        public BBParameter<string> roomAddress;

        protected override string info => $"Last Area == {roomAddress}";

        protected override bool OnCheck()
        {
            // Compares the full address string exactly, so case or spacing differences in the
            // blackboard value make this false.
            return LevelManager.PreviousRoomInfo.Address == roomAddress.value;
        }
    }
}
