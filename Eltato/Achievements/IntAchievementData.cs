/*
 * Counter achievement whose progress is stored through PersistenceManager under a per-asset key;
 * AddAmount loads, increments, saves, then completes the achievement once progress reaches the
 * serialized goal.
 */
using UnityEngine;
using Eltato.Persistence;

namespace Eltato.Achievements
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Achievement/Int Achievement", fileName = "IntAchievement")]
    public class IntAchievementData : AchievementData
    {
        [SerializeField]
        private int goal;
        private int progress;

        private bool IsCompleted => progress >= goal;
        private bool ButtonEnable => Application.isPlaying;
        /// <summary>
        /// For an asset named Kills this gives Achievement/IntAchievementData/Kills.
        /// </summary>
        private string Key => Achievement + "/" + nameof(IntAchievementData) + "/" + name;

        public void AddAmount(int amount)
        {
            // Reloads first because progress is not serialized, so the stored progress is not
            // overwritten by a stale in-memory value.
            Load();
            progress += amount;
            Save();
            // Uses >=, so every call after the goal is reached calls Complete again.
            CheckAmount(progress);
        }

        public void CheckAmount(int currentAmount)
        {
            if (currentAmount >= goal)
            {
                Complete();
            }
        }

        private void Save()
        {
            PersistenceManager.Save(Key, progress);
        }

        private void Load()
        {
            progress = PersistenceManager.Load<int>(Key, 0);
        }

        private void AddAmountTool(int amount)
        {
            AddAmount(amount);
        }

        private void ResetProgress()
        {
            progress = 0;
            Save();
        }
    }
}
