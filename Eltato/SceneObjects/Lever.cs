using Eltato.Audio;
using Eltato.Level;
using Eltato.Persistence;

using UnityEngine;

namespace Eltato.SceneObjects
{
    public class Lever : MonoBehaviour, IPersistentState
    {
        /// <summary>
        /// pressOnly is left to the lever's graph; saveState makes SaveState keep the lever as used.
        /// </summary>
        public bool saveState;
        public bool pressOnly;

        /// <summary>
        /// Saved under the room and the object's name, the key the graph's LoadState reads.
        /// </summary>
        public void SaveState()
        {
            if (saveState)
            {
                PersistenceManager.Save(PersistenceManager.GetTypeKey(LevelManager.CurrentRoomInfo.PrefabName, gameObject), true);
            }
        }
    }
}
