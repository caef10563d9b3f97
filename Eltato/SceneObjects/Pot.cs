/*
 * Pot settings that expose whether it drops items, whether it drops objects and its drop type. On
 * Awake it picks a random sprite from its list when a renderer is assigned.
 */
using System.Collections.Generic;

using Eltato.Audio;
using Eltato.Data;
using Eltato.SceneObjects;
using Eltato.Shared.ExtensionMethods;

using UnityEngine;

namespace Eltato.SceneObjects
{
    public class Pot : MonoBehaviour
    {
        [SerializeField]
        private SpriteRenderer spriteRenderer;

        [SerializeField]
        private Animator animator;

        [Header("Settings")]
        [SerializeField]
        private bool dropItems;
        
        [SerializeField]
        private bool dropObjects;
        
        [SerializeField]
        private DropType dropType;

        [SerializeField]
        private List<Sprite> potSprites;

        public bool DropItems => dropItems;

        public bool DropObjects => dropObjects;

        public DropType DropType => dropType;

        private void Awake()
        {
            // A missing renderer skips the sprite choice without touching potSprites.
            if (spriteRenderer)
            {
                spriteRenderer.sprite = potSprites.GetRandom();
            }
        }
    }
}
