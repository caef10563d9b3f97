/*
 * Random picks from collections, and dictionaries keyed by every member of an enum.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Eltato.Shared.ExtensionMethods
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// A uniformly random element; the list must not be empty.
        /// </summary>
        public static T GetRandom<T>(this IList<T> list)
        {
            return list[Random.Range(0, list.Count)];
        }

        /// <summary>
        /// A new list with the elements in random order (Fisher-Yates); the source is unchanged.
        /// </summary>
        public static List<T> Shuffle<T>(this IList<T> source)
        {
            var list = source.ToList();
            for (var i = list.Count - 1; i > 0; i--)
            {
                var j = Random.Range(0, i + 1);
                (list[i], list[j]) = (list[j], list[i]);
            }
            return list;
        }

        /// <summary>
        /// The dictionary with an entry for every member of the enum, those it lacked set to the
        /// value given; a null dictionary gives a new one.
        /// </summary>
        public static Dictionary<TKey, TValue> GenerateEnumDictionary<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TValue value)
            where TKey : struct, System.Enum
        {
            dictionary ??= new Dictionary<TKey, TValue>();
            foreach (TKey key in System.Enum.GetValues(typeof(TKey)))
            {
                dictionary.TryAdd(key, value);
            }
            return dictionary;
        }
    }
}
