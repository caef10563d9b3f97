/*
 * Action task that stays running until PlayerReference raises OnUpdateArsenal, then succeeds; the
 * handler is added on execute and removed in OnStop so it does not outlive the task.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Eltato.Player.References;

namespace Eltato.NodeCanvas.Player.Inventory
{
    [Category("Eltato/Player/Inventory")]
    public class WaitPlayerChangeEquipment : ActionTask
    {
        protected override void OnExecute()
        {
            PlayerReference.OnUpdateArsenal += OnUpdateArsenal;
        }

        protected override void OnStop()
        {
            PlayerReference.OnUpdateArsenal -= OnUpdateArsenal;
        }

        private void OnUpdateArsenal()
        {
            EndAction(true);
        }
    }
}
