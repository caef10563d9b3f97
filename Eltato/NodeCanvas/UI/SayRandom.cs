/*
 * Picks one sentence at random from a list and sends it with the speaker to DialogueManager. The
 * node then waits for OnSentenceEnd before it succeeds. The handler is attached only after the
 * empty-list check, so a failed run leaves nothing subscribed. OnStop removes the handler if the
 * node is interrupted.
 */
using System.Collections.Generic;
using I2.Loc;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using Eltato.UI;
using Eltato.Shared;
using UnityEngine;

namespace Eltato.NodeCanvas.UI
{
    [System.Serializable]
    public class SayRandomConfig
    {
        public LocalizedString speaker;
        public List<LocalizedString> sentences = new List<LocalizedString>();
    }

    [Category("Eltato/Dialogue")]
    [Description("Request the Dialogue Manager to display a new random sentence")]
    public class SayRandom : ActionTask
    {
        [Eltato.Shared.NodeCanvas.OdinTree]
        public SayRandomConfig sayRandomConfig = new SayRandomConfig();

        protected override string info => $"Say Random: <b>Count {sayRandomConfig.sentences.Count}</b>";

        protected override void OnExecute()
        {
            // With no sentences, nothing is shown and the node fails instead of waiting for an end
            // that would never come.
            if (sayRandomConfig.sentences.Count == 0)
            {
                EndAction(false);
                return;
            }
            // The handler is attached before NextSentence, so it is in place even if the sentence
            // ends during that call.
            DialogueManager.OnSentenceEnd += OnSentenceEnd;
            // Random.Range with ints excludes the max, so index runs 0 to Count-1. An empty list
            // ends the action above before any lookup.
            var index = Random.Range(0, sayRandomConfig.sentences.Count);
            // For example, with three sentences the index is 0, 1 or 2, each equally likely.
            var sentence = sayRandomConfig.sentences[index];
            Singleton<DialogueManager>.Instance.NextSentence(sayRandomConfig.speaker, sentence);
        }

        private void OnSentenceEnd()
        {
            DialogueManager.OnSentenceEnd -= OnSentenceEnd;
            EndAction(true);
        }

        protected override void OnStop()
        {
            // This unsubscribe keeps an interrupted node from ending when a later sentence
            // finishes.
            DialogueManager.OnSentenceEnd -= OnSentenceEnd;
        }
    }
}
