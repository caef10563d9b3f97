/*
 * Gives every note the same sprites from global item settings instead of per-asset fields; the
 * menu sprite reuses the in-game note sprite.
 */
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Items/Inventory/Note", fileName = "NewNoteItemData")]
    public class NoteItemData : ItemData
    {
        public override Sprite IconSprite => ItemSettings.NoteIconSprite;
        public override Sprite MenuSprite => ItemSettings.NoteGameSprite;
        public override Sprite GameSprite => ItemSettings.NoteGameSprite;
        
        private static ItemSettings ItemSettings => GameSettings.Item;
    }
}
