/*
 * Finds items in sequences and dictionary keys with the name-based == of ItemData instead of the
 * dictionary's own hashing, so a different instance with the same asset name still matches. Every
 * lookup is a linear scan, and the three dictionary accessors throw KeyNotFoundException when no
 * key matches.
 */
using System.Collections.Generic;
using System.Linq;

namespace Eltato.Data
{
    public static class ItemDataExtension
    {
        public static bool ContainsItem<T>(this IEnumerable<T> list, T obj) where T : ItemData
        {
            foreach (var item in list)
            {
                if (item == obj) return true;
            }

            return false;
        }

        public static bool ContainsKeyItem<T, U>(this Dictionary<T, U> dictionary, T obj) where T : ItemData
        {
            foreach (var item in dictionary.Keys)
            {
                if (item == obj) return true;
            }
            
            return false;
        }
        
        public static T GetKey<T, U>(this Dictionary<T, U> dictionary, T keyReference) where T : ItemData
        {
            foreach (var key in dictionary.Keys.ToList())
            {
                if(key == keyReference)
                    return key;
            }

            throw new KeyNotFoundException(keyReference.ToString());
        }

        public static U GetValue<T, U>(this Dictionary<T, U> dictionary, T keyReference) where T : ItemData
        {
            foreach (var (key, value) in dictionary)
            {
                if(key == keyReference)
                    return value;
            }
            
            throw new KeyNotFoundException(keyReference.ToString());
        }

        public static void SetValue<T, U>(this Dictionary<T, U> dictionary, T keyReference, U valueReference) where T : ItemData
        {
            // The keys are copied with ToList first, because assigning to the dictionary while
            // enumerating its live key collection would make the enumerator throw.
            foreach (var key in dictionary.Keys.ToList())
            {
                if (key != keyReference) continue;
                // Assigns under the stored key rather than the passed reference, so the existing
                // entry is replaced and no second entry is added.
                dictionary[key] = valueReference;
                return;
            }
            
            throw new KeyNotFoundException(keyReference.ToString());
        }
    }
}
