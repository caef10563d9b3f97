/*
 * Plain data for one cutscene dialogue line and its name-fade flags.
 */
namespace Eltato.UI
{
    public struct CutsceneDialogue
    {
        public string name;
        public string sentence;
        public float duration;
        public bool fadeInName;
        public bool fadeOutName;
    }
}
