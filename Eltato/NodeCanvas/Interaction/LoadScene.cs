using Eltato.ApplicationManager;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Eltato.NodeCanvas.Interaction
{
    [Category("Eltato/Game Manager")]
    public class LoadScene : ActionTask
    {
        public BBParameter<GameScene> areaName;
        
        protected override string info => $"{name}: {areaName}";

        protected override void OnExecute()
        {
            // The load is only requested, so the action reports success without waiting for the
            // scene to finish loading.
            GameManager.RequestLoadScene(areaName.value);
            EndAction(true);
        }
    }
}
