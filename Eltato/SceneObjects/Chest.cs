/*
 * Exposes a chest's serialized data and a save key built from the current room's prefab name and
 * the data asset's name.
 */
using Eltato.Data;
using Eltato.Level;

using UnityEngine;

namespace Eltato.SceneObjects
{
    public class Chest : MonoBehaviour
    {
        [SerializeField]
        private ChestData chestData;

        public ChestData ChestData => chestData;

        public string SaveKey => $"{LevelManager.CurrentRoomInfo.PrefabName}/Chest/{ChestData.name}";
    }
}
