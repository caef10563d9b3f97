/*
 * Leaves a trail of fading sprite copies. Init passes the trail's spawn interval to FrequencyCall.
 * Each Spawn takes a pooled HideEffect at the sprite's position and rotation and hands it the
 * trail data and the renderer to copy.
 */
using Eltato.ObjectPooling;
using UnityEngine;

namespace Eltato.Effects
{
    public class TrailGenerator : FrequencyCall
    {
        [SerializeField] private SpriteRenderer spriteRenderer;

        [Header("Prefab")]
        [SerializeField] private HideEffect prefab;
        private TrailData trailData;

        private void Reset()
        {
            TryGetComponent(out spriteRenderer);
        }

        public void Init(TrailData trailData)
        {
            // Before Init, spawnFrequency stays at -1, so no copies are made.
            spawnFrequency = trailData.spawnFrequency;
            this.trailData = trailData;
        }

        public override void Spawn()
        {
            var transform = spriteRenderer.transform;
            ObjectPool.SpawnPooledObject(prefab, transform.position, transform.rotation).Init(trailData, spriteRenderer);
        }
    }

    [System.Serializable]
    public class TrailData
    {
        [Range(0.01f, 1f)]
        public float spawnFrequency;

        public Material material;

        /// <summary>
        /// The ranges only limit the inspector sliders; the constructor writes any value it is
        /// given.
        /// </summary>
        [Range(0.01f, 1f)]
        public float effectDuration = -1;

        [Range(0f, 5f)]
        public float scale = 1f;

        public TrailData(float spawnFrequency, float effectDuration, float scale = 1f)
        {
            this.effectDuration = effectDuration;
            this.spawnFrequency = spawnFrequency;
            this.scale = scale;
        }
    }
}
