/*
 * Fades a pooled copy of a sprite. Init copies the source sprite, its flips and a material. Each
 * physics step then lowers alpha and lerps scale from 1 to the trail's scale over effectDuration
 * seconds, and the copy returns to the pool when alpha reaches zero.
 */
using Eltato.ObjectPooling;
using UnityEngine;

namespace Eltato.Effects
{
    public class HideEffect : MonoBehaviour
    {
        [Header("Hide Effect")]
        [SerializeField] private SpriteRenderer spriteRenderer;
        [SerializeField] private Material standardMaterial;

        private Color color;
        private float effectDuration;
        private float newScale;
        private float updateScale;
        private float time;

        private void Awake()
        {
            color = spriteRenderer.color;
        }

        public void Init(TrailData trailData, SpriteRenderer copy)
        {
            time = 0;
            // Alpha is restored because a pooled instance keeps the faded color from its last use.
            color.a = 1;
            effectDuration = trailData.effectDuration;
            newScale = trailData.scale;
            spriteRenderer.material = trailData.material ? trailData.material : standardMaterial;
            spriteRenderer.sprite = copy.sprite;
            spriteRenderer.flipX = copy.flipX;
            spriteRenderer.flipY = copy.flipY;
        }

        private void FixedUpdate()
        {
            // With effectDuration 0.5 and 0.02 s steps, alpha drops 0.04 per step, so the copy
            // lasts 25 steps while scale reaches its target.
            color.a -= Time.fixedDeltaTime / effectDuration;
            spriteRenderer.color = color;

            time += Time.fixedDeltaTime / effectDuration;
            updateScale = Mathf.Lerp(1, newScale, time);
            transform.localScale = new Vector3(updateScale, updateScale, updateScale);

            if (color.a <= 0) ObjectPool.ReturnToPool(this);
        }
    }
}
