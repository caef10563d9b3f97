using System.IO;
using Cysharp.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Eltato.Persistence
{
    /// <summary>
    /// The game's saved state. The current save slot is held in memory as values under string keys
    /// and is written to and read from one JSON file per slot under the persistent data path; data
    /// that belongs to no slot (the options) is kept in one JSON file per type.
    /// </summary>
    public static class PersistenceManager
    {
        private static JObject currentSlot = new JObject();

        /// <summary>
        /// The slot last saved or loaded; -1 for a new game that has no file yet.
        /// </summary>
        private static int currentSlotIndex = -1;

        /// <summary>
        /// A copy of the value kept under the key, or the default when the slot holds none.
        /// </summary>
        public static T Load<T>(string key, T defaultValue)
        {
            return currentSlot.TryGetValue(key, out JToken value) ? value.ToObject<T>() : defaultValue;
        }

        /// <summary>
        /// The value kept under its type's key (see <see cref="LoadDataFromSlotAsync{T}"/>).
        /// </summary>
        public static T Load<T>()
        {
            return Load<T>(typeof(T).Name, default);
        }

        public static void Save<T>(string key, T value)
        {
            currentSlot[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
        }

        /// <summary>
        /// The key of a scene object's state: the room it stands in and its name.
        /// </summary>
        public static string GetTypeKey(string roomName, GameObject gameObject)
        {
            return roomName + "/" + gameObject.name;
        }

        /// <summary>
        /// Starts a new game: an empty slot that is written nowhere until it is saved.
        /// </summary>
        public static void NewSlot()
        {
            currentSlot = new JObject();
            currentSlotIndex = -1;
        }

        public static void ClearSlot(int slot)
        {
            File.Delete(SlotPath(slot));
        }

        public static UniTask SaveSlotAsync(int slot)
        {
            File.WriteAllText(SlotPath(slot), currentSlot.ToString());
            currentSlotIndex = slot;
            return UniTask.CompletedTask;
        }

        public static UniTask LoadSlotAsync(int slot)
        {
            currentSlot = ReadSlot(slot) ?? new JObject();
            currentSlotIndex = slot;
            return UniTask.CompletedTask;
        }

        /// <summary>
        /// Reads the value kept under T's type key in a slot's file without touching the current
        /// slot; an empty slot gives null.
        /// </summary>
        public static UniTask<T> LoadDataFromSlotAsync<T>(int slot)
        {
            JObject data = ReadSlot(slot);
            T value = data != null && data.TryGetValue(typeof(T).Name, out JToken token) ? token.ToObject<T>() : default;
            return new UniTask<T>(System.Threading.Tasks.Task.FromResult(value));
        }

        /// <summary>
        /// Drops what changed since the current slot was last saved or loaded; a new game with no
        /// file starts over empty.
        /// </summary>
        public static void ReloadCurrentSlot()
        {
            currentSlot = ReadSlot(currentSlotIndex) ?? new JObject();
        }

        public static bool ContainsGlobalFile<T>()
        {
            return File.Exists(GlobalPath<T>());
        }

        public static T LoadGlobalFile<T>(T defaultValue)
        {
            return ContainsGlobalFile<T>() ? JsonConvert.DeserializeObject<T>(File.ReadAllText(GlobalPath<T>())) : defaultValue;
        }

        public static void SaveGlobalFile<T>(T value)
        {
            File.WriteAllText(GlobalPath<T>(), JsonConvert.SerializeObject(value, Formatting.Indented));
        }

        private static JObject ReadSlot(int slot)
        {
            string path = SlotPath(slot);
            return File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : null;
        }

        private static string SlotPath(int slot) => Path.Combine(Application.persistentDataPath, $"Slot{slot}.json");

        private static string GlobalPath<T>() => Path.Combine(Application.persistentDataPath, typeof(T).Name + ".json");
    }
}
