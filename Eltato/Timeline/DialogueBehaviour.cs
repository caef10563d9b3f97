/*
 * Serializable per-clip data for timeline dialogue: localized speaker name and sentence, name fade
 * flags, and the clip's timeline span.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.Playables;

namespace Eltato.Timeline
{
    [System.Serializable]
    public class DialogueBehaviour : PlayableBehaviour
    {
        [SerializeField] private LocalizedString name;
        [SerializeField] private LocalizedString sentence;

        [SerializeField] private bool fadeInName;
        [SerializeField] private bool fadeOutName;

        /// <summary>
        /// Filled by DialogueClip.SetupTime when the track mixer is built; the editor preview uses
        /// these times to place its fades.
        /// </summary>
        [HideInInspector] public double start;
        [HideInInspector] public double end;

        public string Sentence
        {
            get
            {
                // A null string conversion becomes an empty string.
                return (string)sentence != null ? sentence.ToString() : string.Empty;
            }
        }
        public string Name
        {
            get
            {
                return (string)name != null ? name.ToString() : string.Empty;
            }
        }

        public bool FadeInName => fadeInName;
        public bool FadeOutName => fadeOutName;
    }
}
