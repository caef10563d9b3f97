// Stand-in for Unity's UnityEngine API, written for this project: plain. A reference from an asset to a
// scene object, resolved by name through a table (the director), else its default value.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct PropertyName
    {
        private readonly string id;

        public PropertyName(string name) { id = name; }
    }

    public interface IExposedPropertyTable
    {
        Object GetReferenceValue(PropertyName id, out bool idValid);
    }

    [Serializable]
    public struct ExposedReference<T> where T : Object
    {
        public PropertyName exposedName;
        public Object defaultValue;

        public T Resolve(IExposedPropertyTable resolver)
        {
            if (resolver != null)
            {
                Object value = resolver.GetReferenceValue(exposedName, out bool idValid);
                if (idValid) return value as T;
            }
            return defaultValue as T;
        }
    }
}
