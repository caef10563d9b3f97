/*
 * Pulses a sprite's color between its Awake color and the color given to Setup, using a ping-pong
 * timer in FixedUpdate; OnDisable restores the Awake color.
 */
using UnityEngine;

namespace Eltato.Effects
{
    public class ColorLerp : MonoBehaviour
    {
        [SerializeField] private SpriteRenderer spriteRenderer;

        private Color defaultColor;
        private Color secondaryColor;
        private float duration = 1f;
        private float time;

        private void Reset()
        {
            TryGetComponent(out spriteRenderer);
        }

        private void Awake()
        {
            defaultColor = spriteRenderer.color;
        }

        public void Setup(Color secondaryColor, float duration)
        {
            this.secondaryColor = secondaryColor;
            this.duration = duration;
        }

        private void FixedUpdate()
        {
            time += Time.fixedDeltaTime;
            // PingPong runs from 0 up to duration and back; InverseLerp maps that onto 0..1 so the
            // color reaches secondaryColor once per half cycle for any duration.
            var lerp = Mathf.InverseLerp(0f, duration, Mathf.PingPong(time, duration));
            spriteRenderer.color = Color.Lerp(defaultColor, secondaryColor, lerp);
        }

        private void OnDisable()
        {
            spriteRenderer.color = defaultColor;
        }
    }
}
