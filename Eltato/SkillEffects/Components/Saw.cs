/*
 * A pooled saw whose hit box can damage repeatedly. After the first damage, a loop switches the
 * hit box off for one frame every damageDelay seconds. When collisionDuration has passed since
 * Init, the hit box is turned off and all coroutines stop. OnDisable stops the coroutines and
 * re-enables the hit box for the next use.
 */
using System.Collections;
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.SkillEffects.Components
{
    public class Saw : MonoBehaviour
    {
        [SerializeField] private HitBox hitBox;
        private float collisionDuration;
        private float damageDelay;

        public void Init(float damageDelay, float collisionDuration)
        {
            this.damageDelay = damageDelay;
            this.collisionDuration = collisionDuration;
            // Removing the handler first keeps exactly one subscription even when Init runs again
            // on a reused saw.
            hitBox.OnApplyDamage -= StartColliderCoroutine;
            hitBox.OnApplyDamage += StartColliderCoroutine;
            StartCoroutine(FinishCoroutine());
        }

        private void StartColliderCoroutine(IHittable obj)
        {
            // Unsubscribes so that only the first damage starts the loop; later hits do not start
            // more loops.
            hitBox.OnApplyDamage -= StartColliderCoroutine;
            StartCoroutine(ColliderCoroutine());
        }

        private IEnumerator ColliderCoroutine()
        {
            GameObject go = hitBox.gameObject;
            while (true)
            {
                yield return new WaitForSeconds(damageDelay);
                go.SetActive(false);
                // The hit box stays inactive for one frame before being reactivated.
                yield return null;
                go.SetActive(true);
            }
        }

        private IEnumerator FinishCoroutine()
        {
            yield return new WaitForSeconds(collisionDuration);
            hitBox.gameObject.SetActive(false);
            StopAllCoroutines();
        }

        protected void OnDisable()
        {
            StopAllCoroutines();
            hitBox.gameObject.SetActive(true);
        }

        public void SetDamage(Damage damage)
        {
            hitBox.SetDamage(damage);
        }
    }
}
