/*
 * Describes an orb by its type and a collect animation prefab, alongside the usual three sprites.
 */
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Items/Inventory/Orb", fileName = "NewOrbItemData")]
    public class OrbItemData : BasicItemData
    {
        public OrbType OrbType => orbType;
        public Transform CollectAnimation => collectAnimation;
        
        [SerializeField] private OrbType orbType;
        [SerializeField] private Transform collectAnimation;
    }
}
