/*
 * Lets Json.NET write a dictionary whose keys or values implement IAddressableSerialize as a flat
 * string-to-string JSON object. Each such asset is replaced by its Addressables address, and every
 * other key or value by its ToString text. To find an address, writing loads all assets under that
 * asset's labels through AssetManager. Reading turns each string back by loading assets by
 * address, or by converting plain text with Convert.ChangeType.
 */
#nullable enable
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Sirenix.Utilities;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Eltato.AssetManagement
{
    public class AssetDictionarySerializerConverter<TKey, TValue> 
        : JsonConverter<Dictionary<TKey, TValue>>
    {
        public override void WriteJson(JsonWriter? writer, Dictionary<TKey, TValue>? value, JsonSerializer? serializer)
        {
            // Starts as a fresh empty array, so the first asset always triggers a load.
            // ConvertToAddress then reuses the loaded set while consecutive assets return the same
            // AssetLabels array instance.
            var lastLabels = new string[0];
            var loadedObjects = new Dictionary<Object, string>();
            var serializableValue = new Dictionary<string, string>();
            var loadedAddresses = new List<string>();
            
            foreach (var (key, nextValue) in value)
            {
                var serializedKey = key.ToString();
                var serializedValue = nextValue.ToString();

                if (key is IAddressableSerialize assetKey)
                {
                    serializedKey = ConvertToAddress(assetKey, ref loadedObjects, loadedAddresses, ref lastLabels);

                }

                if (nextValue is IAddressableSerialize assetValue)
                {
                    serializedValue = ConvertToAddress(assetValue, ref loadedObjects, loadedAddresses, ref lastLabels);
                }

                // Entries whose key text is null or empty are left out, and a repeated key text
                // keeps the last value written.
                if (!string.IsNullOrEmpty(serializedKey))
                {
                    serializableValue[serializedKey] = serializedValue;
                }
            }

            serializer.Serialize(writer, serializableValue);
        }
        
        public override Dictionary<TKey, TValue> ReadJson(JsonReader reader, Type objectType, Dictionary<TKey, TValue>? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var result = new Dictionary<TKey, TValue>();
            var dictionary = serializer.Deserialize<Dictionary<string, string>>(reader);
            foreach (var (key, value) in dictionary)
            {
                var nextKey = ConvertToVariable<TKey>(key);
                var nextValue = ConvertToVariable<TValue>(value);

                // A key or value that yields no asset (empty address, or the loaded object is not
                // IAddressableSerialize) drops the entry instead of storing default.
                if (nextKey != null && nextValue != null)
                {
                    result.Add(nextKey, nextValue);
                }
            }
            return result;
        }

        private static string ConvertToAddress(IAddressableSerialize asset,
            ref Dictionary<Object, string> loadedAssets, List<string> loadedAddresses, ref string[] lastLabels)
        {
            // Compares array references, not contents, so a different array instance holding equal
            // strings still reloads the whole label set.
            if (lastLabels != asset.AssetLabels)
            {
                loadedAssets = AssetManager.LoadAssetsFromKeySync<Object>(asset.AssetLabels);
                loadedAddresses.AddRange(loadedAssets.Values);
                lastLabels = asset.AssetLabels;
            }

            var address = string.Empty;
            // Looks the asset up by object identity first, then by matching name. With several
            // name matches the last one wins, because the loop does not stop early. No match
            // throws.
            if (loadedAssets.ContainsKey(asset.Asset))
            {
                address = loadedAssets[asset.Asset];
            }
            else
            {
                foreach (var (loadedAsset, loadedLabel) in loadedAssets)
                {
                    if (loadedAsset.name == asset.Asset.name)
                    {
                        address = loadedLabel;
                    }
                }

                if (string.IsNullOrEmpty(address))
                {
                    throw new JsonSerializationException("Couldn't convert asset with name " + asset.Asset.name);
                }
            }
            
            return address;
        }

        /// <summary>
        /// For IAddressableSerialize types the string is an address to load. Other types go through
        /// Convert.ChangeType, so "5" becomes 5 for an int.
        /// </summary>
        private static T? ConvertToVariable<T>(string value)
        {
            if (typeof(T).InheritsFrom<IAddressableSerialize>())
            {
                if (!string.IsNullOrEmpty(value) && AssetManager.LoadAssetSync<Object>(value) is IAddressableSerialize asset)
                {
                    return (T)asset;
                }

                return default;
            }
            
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
