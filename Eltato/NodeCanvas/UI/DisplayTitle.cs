using Eltato.Gameplay;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using Eltato.Shared;
using Eltato.Shared.ExtensionMethods;

namespace Eltato.NodeCanvas.UI
{
    [Category("Eltato/UI")]
    [Description("Display a title with a message on the screen")]
    public class DisplayTitle : ActionTask
    {
        [Header("In")]
        [Eltato.Shared.NodeCanvas.OdinTree]
        public LocalizedStringConfig title = new LocalizedStringConfig();
        public BBParameter<bool> defeatDelay;
        protected override string info
        {
            get
            {
                // An empty or null term shows "NULL"; longer terms are cut to 30 characters.
                var action = string.IsNullOrEmpty(title.localizedString.mTerm)
                    ? "NULL"
                    : title.localizedString.mTerm.LimitMaxCharacters(30);

                return $"{name}: <b>{action}</b>";
            }
        }

        protected override void OnExecute()
        {
            // The action ends at once and does not wait for the title to finish showing. Without the
            // defeat delay the title waits for the welcome delay.
            GameplayController.Notifications.DisplayTitle(title, !defeatDelay.value);
            EndAction(true);
        }
    }
}
