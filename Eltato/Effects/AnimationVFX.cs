/*
 * Plays a pooled one-shot animation: OnEnable reads the length of the animator's current layer-0
 * state, Update counts it down, and at zero the object returns to its pool.
 */
using Eltato.ObjectPooling;
using UnityEngine;

namespace Eltato.Effects
{
    public class AnimationVFX : MonoBehaviour
    {
        [SerializeField] protected Animator animator;

        /// <summary>
        /// Infinity until OnEnable, so there is no return to the pool before a real length is read.
        /// </summary>
        private float lifeTime = float.PositiveInfinity;

        private void Reset()
        {
            TryGetComponent(out animator);
        }

        protected virtual void OnEnable()
        {
            lifeTime = animator.GetCurrentAnimatorStateInfo(0).length;
        }

        private void Update()
        {
            lifeTime -= Time.deltaTime;
            if (lifeTime <= 0) this.ReturnToPool();
        }
    }
}
