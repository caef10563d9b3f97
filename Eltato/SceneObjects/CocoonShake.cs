/*
 * Pushes its rigidbody in a random direction whenever the assigned game event fires, and is
 * subscribed only while the component is enabled.
 */
using Eltato.Data;
using Eltato.Shared;

using UnityEngine;

namespace Eltato.SceneObjects
{
    public class CocoonShake : MonoBehaviour
    {
        [SerializeField]
        private GameEvent shakeEvent;

        [SerializeField]
        private Rigidbody2D rigidbody;

        private float ShakeForce => GameSettings.SceneObjects.CocoonShakeForce;

        private void Reset()
        {
            TryGetComponent(out rigidbody);
        }

        private void OnEnable()
        {
            shakeEvent += Shake;
        }

        private void OnDisable()
        {
            shakeEvent -= Shake;
        }

        private void Shake()
        {
            // insideUnitCircle gives a vector of length up to 1, so the impulse ranges from zero
            // up to the configured shake force.
            rigidbody.AddForce(Random.insideUnitCircle * ShakeForce, ForceMode2D.Impulse);
        }
    }
}
