using Eltato.Inputs;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Eltato.NodeCanvas.GameController
{
    [Category("Eltato/Game Manager")]
    [Description("Wait the player press the skip button")]
    public class WaitSkip : ConditionTask
    {
        UIInputs uiInputs;
        bool skip = false;

        protected override string OnInit()
        {
            // Created once per task and kept; the skip handler stays subscribed for the task's
            // lifetime.
            uiInputs = new UIInputs(false);
            uiInputs.OnSkipCutscene += OnSkip;

            return base.OnInit();
        }

        protected override void OnEnable()
        {
            // Cleared on every enable so a skip pressed in an earlier run does not pass
            // immediately.
            skip = false;
            uiInputs.SetActive(true);
        }

        protected override void OnDisable()
        {
            uiInputs.SetActive(false);
        }

        void OnSkip(bool pressed)
        {
            // A release sets this back to false, so the check only passes while the button is
            // held.
            skip = pressed;
        }
        
        protected override bool OnCheck()
        {
            return skip;
        }
    }
}
