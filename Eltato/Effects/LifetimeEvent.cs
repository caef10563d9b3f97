/*
 * Raises a UnityEvent in place of the base Lifetime end behavior; OnReturnToPool is public so that
 * event can be wired to send the object back to its pool.
 */
using Eltato.ObjectPooling;
using UnityEngine;
using UnityEngine.Events;

namespace Eltato.Effects
{
    public class LifetimeEvent : Lifetime
    {
        [Header("Life Time Event")]
        [SerializeField] private UnityEvent onLifeTimeEnd;

        protected override void EndLifeTime()
        {
            onLifeTimeEnd.Invoke();
        }

        public void OnReturnToPool()
        {
            ObjectPool.ReturnToPool(this);
        }
    }
}
