using UnityEngine;

namespace Eltato.Shared
{
    /// <summary>
    /// Component with one live instance, reached through <see cref="Instance"/>. The first instance
    /// to wake takes the place; a later one destroys its own object, so the first is never replaced.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        public static T Instance { get; private set; }

        protected virtual void Awake()
        {
            // A destroyed instance compares equal to null, so a new scene's copy takes over once the
            // old one has gone with its scene.
            if (Instance != null && Instance != this)
            {
                Destroy(gameObject);
                return;
            }

            Instance = (T)this;
        }
    }
}
