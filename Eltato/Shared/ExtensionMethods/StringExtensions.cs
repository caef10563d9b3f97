using System;
using System.Text;

namespace Eltato.Shared.ExtensionMethods
{
    public static class StringExtensions
    {
        /// <summary>
        /// Turns a type or field name into a label: words split at capitals ("MultipleAttacks"
        /// gives "Multiple Attacks"), a run of capitals kept as one word ("UIScreen" gives
        /// "UI Screen").
        /// </summary>
        public static string GetNiceString(this string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            var builder = new StringBuilder(value.Length + 4);
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (i > 0 && char.IsUpper(c))
                {
                    char previous = value[i - 1];
                    bool nextIsLower = i + 1 < value.Length && char.IsLower(value[i + 1]);
                    if (!char.IsUpper(previous) || nextIsLower)
                    {
                        builder.Append(' ');
                    }
                }
                builder.Append(c);
            }
            return builder.ToString();
        }

        /// <summary>
        /// True when either string holds the other, ignoring case; an empty string is held by any
        /// string.
        /// </summary>
        public static bool ContainsOtherString(this string value, string other)
        {
            value ??= string.Empty;
            other ??= string.Empty;
            return value.Contains(other, StringComparison.OrdinalIgnoreCase)
                || other.Contains(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The string without any occurrence of the section ("Room(Clone)" less "(Clone)" gives
        /// "Room").
        /// </summary>
        public static string RemoveSection(this string value, string section)
        {
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(section)) return value;
            return value.Replace(section, string.Empty);
        }

        /// <summary>
        /// The string cut to its first maxCharacters characters, for short labels.
        /// </summary>
        public static string LimitMaxCharacters(this string value, int maxCharacters)
        {
            if (value == null || value.Length <= maxCharacters) return value;
            return value.Substring(0, maxCharacters);
        }

        /// <summary>
        /// The text wrapped in a rich text colour tag: "+5" in green gives
        /// "&lt;color=#00FF00FF&gt;+5&lt;/color&gt;".
        /// </summary>
        public static string AddRichTextColor(this string value, UnityEngine.Color color)
        {
            UnityEngine.Color32 c = color;
            return $"<color=#{c.r:X2}{c.g:X2}{c.b:X2}{c.a:X2}>{value}</color>";
        }
    }
}
