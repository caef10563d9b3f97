/*
 * Marks one ritual as completed in the saved ritual progress, and completes the given achievement
 * once all rituals are done. The progress is loaded, updated and saved back under one fixed key
 * before the all-completed check runs.
 */
using System;
using Eltato.Achievements;
using Eltato.Persistence;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Eltato.NodeCanvas.Rituals
{
    [Category("Eltato/Rituals")]
    [Description("Completes a ritual for achievement progress")]
    public class CompleteRitual : ActionTask
    {
        public enum Rituals
        {
            BloodRitual,
            WheelRitual,
            StoneRitual,
            CultistRitual
        }

        public BBParameter<Rituals> ritual;
        public BBParameter<AchievementData> achievement;

        private static string Key => "Achievement/Ritual";
        
        protected override void OnExecute()
        {
            // A fresh RitualAchievement is the fallback when nothing has been saved under the key
            // yet.
            var ritualAchievement = PersistenceManager.Load<RitualAchievement>(Key, new RitualAchievement());
            switch (ritual.value)
            {
                case Rituals.BloodRitual:
                    ritualAchievement.BloodRitualCompleted = true;
                    break;
                case Rituals.WheelRitual:
                    ritualAchievement.WheelRitualCompleted = true;
                    break;
                case Rituals.StoneRitual:
                    ritualAchievement.StoneRitualCompleted = true;
                    break;
                case Rituals.CultistRitual:
                    ritualAchievement.CultistRitualCompleted = true;
                    break;
                default:
                    // Reached only for a value outside the four enum members.
                    throw new ArgumentOutOfRangeException();
            }
            
            // The save happens on every run, including repeats of an already completed ritual,
            // which simply set the same flag again.
            PersistenceManager.Save(Key, ritualAchievement);
            if (ritualAchievement.AllRitualsAreCompleted)
            {
                achievement.value.Complete();
            }
            
            EndAction(true);
        }
    }
}
