using System;
using UnityEngine;

namespace Eltato.Shared
{
    /// <summary>
    /// An event kept as an asset, so that objects that never reference each other can raise and
    /// hear it: listeners join with + and leave with -, and Invoke calls them all.
    /// </summary>
    [CreateAssetMenu(menuName = "Scriptable Objects/Game Event", fileName = "GameEvent")]
    public class GameEvent : ScriptableObject
    {
        private event Action Listeners;

        public void Invoke()
        {
            Listeners?.Invoke();
        }

        public static GameEvent operator +(GameEvent gameEvent, Action listener)
        {
            gameEvent.Listeners += listener;
            return gameEvent;
        }

        public static GameEvent operator -(GameEvent gameEvent, Action listener)
        {
            gameEvent.Listeners -= listener;
            return gameEvent;
        }
    }
}
