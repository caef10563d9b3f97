/*
 * Assigns one random sprite from the list in Awake, once per object, so a pooled instance keeps
 * the same sprite on reuse.
 */
using System.Collections.Generic;
using Eltato.Shared.ExtensionMethods;
using UnityEngine;

namespace Eltato.Effects
{
    public class SpriteRandomizer : MonoBehaviour
    {
        [SerializeField] private SpriteRenderer spriteRenderer;
        [SerializeField] private List<Sprite> sprites;

        private void Awake()
        {
            spriteRenderer.sprite = sprites.GetRandom();
        }
    }
}
