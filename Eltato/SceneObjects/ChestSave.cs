/*
 * Serializable save record for a chest, holding whether it was opened and the items it dropped.
 */
using System.Collections.Generic;

using Eltato.Data;
using Eltato.Persistence.Converters;

namespace Eltato.SceneObjects
{
    [System.Serializable]
    public class ChestSave
    {
        public bool opened;
        public List<DropItemSave> dropItems;

        public ChestSave()
        {
            dropItems = new List<DropItemSave>();
        }
        
        /// <summary>
        /// Records a chest that has been opened and keeps the given list itself as its drop items.
        /// </summary>
        public ChestSave(List<DropItemSave> drop)
        {
            opened = true;
            dropItems = drop;
        }
    }
}
