/*
 * Json.NET converter that writes an IAddressableSerialize as its Addressables address string and
 * reads it back by loading that address.
 */
#nullable enable
using System;
using Newtonsoft.Json;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Eltato.AssetManagement
{
    public class AssetSerializerConverter : JsonConverter<IAddressableSerialize> 
    {
        public override void WriteJson(JsonWriter writer, IAddressableSerialize? value, JsonSerializer serializer)
        {
            var label = value!.AssetLabels;
            // Loads every asset under the value's labels to build an asset-to-address map for the
            // lookup below.
            var assets = AssetManager.LoadAssetsFromKeySync<Object>(label);
            var address = string.Empty;
            if (assets.ContainsKey(value.Asset))
            {
                address = assets[value.Asset];
            }
            else
            {
                // Falls back to the first loaded asset with the same name. If none matches,
                // serialization throws.
                foreach (var (asset, assetLabel) in assets)
                {
                    if (asset.name == value.Asset.name)
                    {
                        address = assetLabel;
                        break;
                    }
                }

                if (string.IsNullOrEmpty(address))
                {
                    throw new JsonSerializationException("Couldn't convert asset with name " + value.Asset.name);
                }
            }

            // The address is written as a plain JSON string value.
            serializer.Serialize(writer, address);
        }

        public override IAddressableSerialize? ReadJson(JsonReader reader, Type objectType, IAddressableSerialize? existingValue, 
            bool hasExistingValue, JsonSerializer serializer)
        {
            var assetLabel = serializer.Deserialize<string>(reader);
            // A null or empty address, or a loaded asset not implementing IAddressableSerialize,
            // returns existingValue instead.
            if (!string.IsNullOrEmpty(assetLabel) && AssetManager.LoadAssetSync<Object>(assetLabel) is IAddressableSerialize asset)
            {
                return asset;
            }
            
            return existingValue;
        }
    }
}
