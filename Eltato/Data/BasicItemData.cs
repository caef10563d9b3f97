/*
 * Gives an item its three sprites from fields set on each asset, unlike notes, which share sprites
 * from global settings.
 */
using UnityEngine;

namespace Eltato.Data
{
    public abstract class BasicItemData : ItemData
    {
        [SerializeField] private Sprite iconSprite;
        [SerializeField] private Sprite menuSprite;
        [SerializeField] private Sprite gameSprite;

        public override Sprite IconSprite => iconSprite;
        public override Sprite MenuSprite => menuSprite;
        public override Sprite GameSprite => gameSprite;
    }
}
