/*
 * Makes a chest an asset whose only content is its drop definition of coins, items and objects.
 */
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Items/Chest", fileName = "ChestData")]
    public class ChestData : ScriptableObject, IEditableAsset
    {
        [SerializeField] private DropValueData dropValueData;

        public DropValueData DropValueData => dropValueData;
    }
}
