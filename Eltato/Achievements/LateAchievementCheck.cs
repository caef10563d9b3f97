/*
 * When this object starts, completes each achievement in its configured list whose paired relic is
 * already in the player's inventory. This grants achievements for relics the player obtained
 * earlier.
 */
using System;
using System.Collections.Generic;
using Eltato.Data;
using Eltato.Player.References;
using UnityEngine;

namespace Eltato.Achievements
{
    public class LateAchievementCheck : MonoBehaviour
    {
        [SerializeField] 
        private List<AchievementCheck> checks = new();

        private void Start()
        {
            foreach (var check in checks)
            {
                if(PlayerReference.Inventory.HasRelic(check.Relic))
                    check.Achievement.Complete();
            }
        }

        /// <summary>
        /// An inspector-set pair of a relic and the achievement that owning it grants.
        /// </summary>
        [Serializable]
        public class AchievementCheck
        {
            [SerializeField] 
            private RelicItemData relic;
            [SerializeField] 
            private AchievementData achievement;
            
            public RelicItemData Relic => relic;
            public AchievementData Achievement => achievement;
        }
    }
}
