using UnityEngine;

namespace Eltato.Persistence.QuestSystem
{
    /// <summary>
    /// A quest completed after a number of steps; the steps taken are kept in the save slot, keyed by
    /// the asset's name.
    /// </summary>
    [CreateAssetMenu(menuName = "Scriptable Objects/Quest/Quest Counter", fileName = "QuestCounter")]
    public class QuestCounter : ScriptableObject
    {
        [SerializeField]
        private int goal = 1;

        private string Key => "Quest/" + name;

        public void Tick()
        {
            PersistenceManager.Save(Key, PersistenceManager.Load(Key, 0) + 1);
        }

        public bool QuestIsCompleted()
        {
            return PersistenceManager.Load(Key, 0) >= goal;
        }
    }
}
