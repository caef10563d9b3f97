// Stand-in for Inter Illusion's I2 Localization API, written for this project: a small working
// replacement. Terms are looked up in Assets/Localization/terms.json ({ "Term": "Text" }), one
// language; a missing or empty term translates to null, as I2 gives.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace I2.Loc
{
    [Serializable]
    public struct LocalizedString
    {
        public string mTerm;

        public LocalizedString(string term) { mTerm = term; }

        public override string ToString() => LocalizationManager.GetTranslation(mTerm);

        public static implicit operator string(LocalizedString s) => s.ToString();
        public static implicit operator LocalizedString(string term) => new LocalizedString(term);
    }

    public static class LocalizationManager
    {
        private static Dictionary<string, string> terms;

        public delegate void OnLocalizeCallback();

        /// <summary>Raised when the language changes; one language here, so raised by no one.</summary>
        public static event OnLocalizeCallback OnLocalizeEvent;

        public static string GetTranslation(string Term)
        {
            if (string.IsNullOrEmpty(Term)) return null;
            return Terms.TryGetValue(Term, out string text) ? text : null;
        }

        private static Dictionary<string, string> Terms
        {
            get
            {
                if (terms != null) return terms;
                string path = Path.Combine(AppContext.BaseDirectory, "Assets", "Localization", "terms.json");
                terms = File.Exists(path)
                    ? Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path))
                    : new Dictionary<string, string>();
                return terms;
            }
        }
    }

    /// <summary>A text component's term; SetTerm sets the term it shows.</summary>
    public class Localize : MonoBehaviour
    {
        public string Term { get; private set; }

        public void SetTerm(string primary) { Term = primary; }
    }
}
