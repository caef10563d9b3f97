/*
 * Serializable record of a dropped item, holding the item and amount, where it lies and whether it
 * was collected.
 */
using Eltato.Data;
using Eltato.Persistence.Converters;

namespace Eltato.SceneObjects
{
    [System.Serializable]
    public class DropItemSave
    {
        public bool collected;
        public ItemDropValue itemDropValue;
        public Vector2Data position;

        public DropItemSave()
        {
        }
        
        /// <summary>
        /// Captures the drop's item, amount and position, and collected keeps its default of false.
        /// </summary>
        public DropItemSave(DropItem dropItem)
        {
            itemDropValue = new ItemDropValue()
                            {
                                item = dropItem.Item,
                                amount = dropItem.Amount
                            };
            
            // The transform's Vector3 position goes through Vector2Data's explicit cast.
            position = (Vector2Data)dropItem.transform.position;
        }
    }
}
