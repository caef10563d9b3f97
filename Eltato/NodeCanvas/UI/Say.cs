/*
 * Sends one speaker and sentence to DialogueManager and keeps the node running until
 * DialogueManager raises OnSentenceEnd. The handler is attached before NextSentence, so it is in
 * place even if the sentence ends during that call. OnStop detaches it so that an interrupted node
 * ignores later sentence ends.
 */
using I2.Loc;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using Eltato.UI;
using Eltato.Shared;
using Eltato.Shared.ExtensionMethods;

namespace Eltato.NodeCanvas.UI
{
    [System.Serializable]
    public class SayConfig
    {
        public LocalizedString speaker;
        public LocalizedString sentence;
    }

    [Category("Eltato/Dialogue")]
    [Description("Request the Dialogue Manager to display a new sentence")]
    public class Say : ActionTask
    {
        [Eltato.Shared.NodeCanvas.OdinTree]
        public SayConfig sayConfig = new SayConfig();

        private const int MaxCharacters = 25;

        protected override string info => GetInfo();

        private string GetInfo()
        {
            // With no speaker text, the label shows only the node name, even when a sentence is
            // set.
            if (string.IsNullOrEmpty(sayConfig.speaker))
                return name;

            // A null term gives an empty label; an empty term passes through and shows only the
            // speaker.
            if (sayConfig.sentence.mTerm == null)
                return string.Empty;

            // A 60-character term is cut down to its first 25 characters.
            var limitedSentence = sayConfig.sentence.mTerm.LimitMaxCharacters(MaxCharacters);

            return $"<b>{sayConfig.speaker}</b>: {limitedSentence}";
        }

        protected override void OnExecute()
        {
            DialogueManager.OnSentenceEnd += OnSentenceEnd;
            Singleton<DialogueManager>.Instance.NextSentence(sayConfig.speaker, sayConfig.sentence);
        }

        private void OnSentenceEnd()
        {
            DialogueManager.OnSentenceEnd -= OnSentenceEnd;
            EndAction(true);
        }

        protected override void OnStop()
        {
            // Without this, the static event keeps this node's handler after an interruption and
            // ends it on another node's sentence.
            DialogueManager.OnSentenceEnd -= OnSentenceEnd;
        }
    }
}
