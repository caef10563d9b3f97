/*
 * Describes a relic as a plain item with one more localized text for its power.
 */
using I2.Loc;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Items/Inventory/Relic", fileName = "NewRelicItemData")]
    public class RelicItemData : BasicItemData
    {
        public LocalizedString RelicPower => relicPower;

        [SerializeField] private LocalizedString relicPower;
    }
}
