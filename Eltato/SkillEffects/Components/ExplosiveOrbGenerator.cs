/*
 * Added at runtime to a moving object. It drops an explosive orb every spawnDistance units of
 * travel, measured frame by frame, and removes itself when the object is disabled.
 */
using Eltato.BattleSystem;
using Eltato.ObjectPooling;
using UnityEngine;

namespace Eltato.SkillEffects.Components
{
    public class ExplosiveOrbGenerator : MonoBehaviour
    {
        private ExplosiveOrb prefab;
        private Damage prefabDamage;

        private float spawnDistance;
        private float orbDuration;
        
        private Vector3 lastPosition;
        private float deltaPosMagnitude;

        public void Setup(ExplosiveOrb prefab, Damage damage, float spawnDistance, float orbDuration)
        {
            this.prefab = prefab;
            prefabDamage = damage;
            lastPosition = transform.position;
            // Starts the distance counter at 30% of the spacing, so the first orb appears after
            // 70% of spawnDistance; for example, a spacing of 2 gives a first orb after 1.4 units.
            deltaPosMagnitude = (spawnDistance * 0.3f);
            this.spawnDistance = spawnDistance;
            this.orbDuration = orbDuration;
        }

        private void Update()
        {
            Vector3 delta = transform.position - lastPosition;
            deltaPosMagnitude += delta.magnitude;

            // A long frame can cross several spacings. Each orb is placed back along this frame's
            // movement by the leftover distance. For example, with spacing 2 and a counter of 4.5,
            // orbs land 2.5 and 0.5 units behind the current position.
            while (deltaPosMagnitude > spawnDistance)
            {
                deltaPosMagnitude -= spawnDistance;
                Vector3 pos = transform.position - delta.normalized * deltaPosMagnitude;
                ExplosiveOrb orb = prefab.SpawnPooledObject(pos);
                orb.Setup(prefabDamage, orbDuration);
            }

            lastPosition = transform.position;
        }
        
        private void OnDisable()
        {
            // Destroys only this component, so when the object is reused, the next Setup adds a
            // fresh generator.
            Destroy(this);
        }
    }
}
