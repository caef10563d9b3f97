using System;

namespace Eltato.Achievements
{
    /// <summary>
    /// Saved progress of the rituals achievement: which of the four rituals are done.
    /// </summary>
    [Serializable]
    public class RitualAchievement
    {
        public bool BloodRitualCompleted { get; set; }
        public bool WheelRitualCompleted { get; set; }
        public bool StoneRitualCompleted { get; set; }
        public bool CultistRitualCompleted { get; set; }

        public bool AllRitualsAreCompleted =>
            BloodRitualCompleted && WheelRitualCompleted && StoneRitualCompleted && CultistRitualCompleted;
    }
}
