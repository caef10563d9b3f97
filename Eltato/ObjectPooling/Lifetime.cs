/*
 * Ends an object's life a set time after it was enabled (or after SetLifeTime). By default the end
 * sends the object back to its pool; subclasses can end it another way.
 */
using UnityEngine;

namespace Eltato.ObjectPooling
{
    public class Lifetime : MonoBehaviour
    {
        [Header("Life Time")]
        [SerializeField] private float lifeTime = 1f;

        private float timeLeft;
        private bool alive;

        protected virtual void OnEnable()
        {
            SetLifeTime(lifeTime);
        }

        public void SetLifeTime(float lifeTime)
        {
            timeLeft = lifeTime;
            alive = true;
        }

        private void Update()
        {
            if (!alive) return;
            timeLeft -= Time.deltaTime;
            if (timeLeft > 0) return;
            // Ends once per life; a new SetLifeTime or a re-enable starts another.
            alive = false;
            EndLifeTime();
        }

        protected virtual void EndLifeTime()
        {
            this.ReturnToPool();
        }
    }
}
