/*
 * Assigns a term to the Localize component that serves as the node's agent, then ends straight
 * away with success.
 */
using I2.Loc;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using Eltato.Shared;
using Eltato.Shared.ExtensionMethods;

namespace Eltato.NodeCanvas.UI
{
    [Category("Eltato/Dialogue")]
    [Description("Set up the localized term for Localize component.")]
    public class SetLocalizedTerm : ActionTask<Localize>
    {
        [Eltato.Shared.NodeCanvas.OdinTree]
        public LocalizedStringConfig text = new LocalizedStringConfig();
        protected override string info
        {
            get
            {
                // An empty term shows NULL in the label; any other term is cut down to its first
                // 30 characters.
                var action = string.IsNullOrEmpty(text.localizedString.mTerm)
                    ? "NULL"
                    : text.localizedString.mTerm.LimitMaxCharacters(30);

                return $"{name}: <b>{action}</b>";
            }
        }

        protected override void OnExecute()
        {
            // Only the term key is handed over; the component resolves the text itself.
            agent.SetTerm(text.localizedString.mTerm);
            EndAction(true);
        }
    }
}
