/*
 * Abstract base for every item asset, holding a localized name and description, three sprites that
 * subclasses supply, and a fixed "Item" label for addressable loading. Two items compare equal
 * when their asset names match, not only when they are the same object.
 */
using System;
using Eltato.AssetManagement;
using I2.Loc;
using Newtonsoft.Json;
using UnityEngine;

namespace Eltato.Data
{
    [Serializable, JsonConverter(typeof(AssetSerializerConverter))]
    public abstract class ItemData : ScriptableObject, IEditableAsset, IAddressableSerialize
    {
        public LocalizedString ItemName => itemName;
        public LocalizedString Description => description;
        
        public string[] AssetLabels => new[] { "Item" };
        public UnityEngine.Object Asset => this;

        [SerializeField] private LocalizedString itemName;
        [SerializeField] private LocalizedString description;
        
        public abstract Sprite IconSprite { get; }
        public abstract Sprite MenuSprite { get; }
        public abstract Sprite GameSprite { get; }
        
        public static bool operator == (ItemData x, ItemData y)
        {
            if(x && y)
            {
                return x.name == y.name;
            }
            
            // If either side is missing or destroyed, this falls back to Unity's object
            // comparison, so two missing items are equal and a missing item never equals a live
            // one.
            return (UnityEngine.Object)x == (UnityEngine.Object)y;
        }

        public static bool operator != (ItemData x, ItemData y) => 
            !(x == y);
    }
}
