/*
 * Swing anchor that raises a static event with itself when any collider enters or leaves its
 * activation trigger. It also raises the leave event on destroy, so listeners drop it. Rope length
 * is the trigger radius plus a settings offset, and the swing angle comes from settings. Attach
 * shows the open sprite and turns the glow off, and Detach shows the closed sprite. SetGlowEnabled
 * swaps between the pulse material and the one captured in Awake.
 */
using System;

using Eltato.Data;

using UnityEngine;

namespace Eltato.SceneObjects
{
    public class RopeRing : MonoBehaviour
    {
        /// <summary>
        /// Empty default handlers let these events be raised with no subscribers.
        /// </summary>
        public static event Action<RopeRing> OnPlayerInsideRange = _ => { };
        public static event Action<RopeRing> OnPlayerOutsideRange = _ => { };

        [Header("Sprites")]
        [SerializeField]
        private Sprite closedRingSprite;

        [SerializeField]
        private Sprite openRingSprite;

        [Header("Components")]
        [SerializeField]
        private SpriteRenderer spriteRenderer;

        [SerializeField]
        private Material pulseEffectMaterial;

        [SerializeField]
        private CircleCollider2D activationCollider;

        private Material defaultMaterial;

        private SceneObjectsSettings SceneObjectsSettings => GameSettings.SceneObjects;
        /// <summary>
        /// Example: radius 2 and offset 0.5 give a length of 2.5; the radius is the collider's
        /// unscaled value.
        /// </summary>
        public float RopeLength => activationCollider.radius + SceneObjectsSettings.SwingRadiusOffset;
        public float SwingAngle => SceneObjectsSettings.SwingAngle;
        public Vector2 Center => transform.position;

        private void Awake()
        {
            // The original material must be captured before the first SetGlowEnabled call so it
            // can be restored later.
            defaultMaterial = spriteRenderer.sharedMaterial;

            SetGlowEnabled(false);
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            OnPlayerInsideRange(this);
        }

        private void OnTriggerExit2D(Collider2D other)
        {
            OnPlayerOutsideRange(this);
        }

        private void OnDestroy()
        {
            OnPlayerOutsideRange(this);
        }

        public void Attach()
        {
            spriteRenderer.sprite = openRingSprite;

            SetGlowEnabled(false);
        }

        public void Detach()
        {
            spriteRenderer.sprite = closedRingSprite;
        }

        public void SetGlowEnabled(bool enable)
        {
            var material = enable ? pulseEffectMaterial : defaultMaterial;

            // Assigning sharedMaterial swaps the reference without creating a per-renderer
            // material copy.
            spriteRenderer.sharedMaterial = material;
        }
    }
}
