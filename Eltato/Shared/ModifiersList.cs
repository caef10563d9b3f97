using System;
using System.Collections.Generic;

namespace Eltato.Shared
{
    /// <summary>
    /// A switch held by any number of holders: active while at least one holds it. OnChangeState is
    /// raised when it turns on or off.
    /// </summary>
    public class ModifiersList<T>
    {
        private readonly HashSet<T> modifiers = new HashSet<T>();

        public event Action<bool> OnChangeState;

        public bool Active => modifiers.Count > 0;

        public void AddModifier(T modifier)
        {
            if (modifiers.Add(modifier) && modifiers.Count == 1)
                OnChangeState?.Invoke(true);
        }

        public void RemoveModifier(T modifier)
        {
            if (modifiers.Remove(modifier) && modifiers.Count == 0)
                OnChangeState?.Invoke(false);
        }

        public void HandleModifier(T modifier, bool add)
        {
            if (add)
                AddModifier(modifier);
            else
                RemoveModifier(modifier);
        }

        public void Clear()
        {
            if (!Active)
                return;

            modifiers.Clear();
            OnChangeState?.Invoke(false);
        }
    }
}
