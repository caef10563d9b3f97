// Stand-in for Sirenix's Odin Inspector API, written for this project: plain. Inspector attributes,
// the search filter interface, and the serialized MonoBehaviour base (a MonoBehaviour here).
using System;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public sealed class FoldoutGroupAttribute : Attribute
    {
        public readonly string GroupName;
        public FoldoutGroupAttribute(string groupName) { GroupName = groupName; }
    }

    public interface ISearchFilterable
    {
        bool IsMatch(string searchString);
    }

    public class SerializedMonoBehaviour : MonoBehaviour { }
}

namespace Sirenix.Utilities
{
    public static class TypeExtensions
    {
        /// <summary>True when the type is T, derives from it or implements it.</summary>
        public static bool InheritsFrom<T>(this Type type) => typeof(T).IsAssignableFrom(type);
    }
}
