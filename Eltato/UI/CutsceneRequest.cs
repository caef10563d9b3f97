/*
 * Carries the director to play and the fade types to use at the start and end of a cutscene.
 */
using UnityEngine.Playables;

namespace Eltato.UI
{
    public struct CutsceneRequest
    {
        public PlayableDirector playableDirector;
        public FadeType fadeIn;
        public FadeType fadeOut;

        /// <summary>
        /// The director's length in seconds, cast to float.
        /// </summary>
        public float CutsceneDuration => (float)playableDirector.duration;

        public CutsceneRequest(PlayableDirector playableDirector, FadeType fadeIn, FadeType fadeOut)
        {
            this.playableDirector = playableDirector;
            this.fadeIn = fadeIn;
            this.fadeOut = fadeOut;
        }
    }
}
