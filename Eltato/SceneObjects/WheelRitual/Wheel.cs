/*
 * Maps a wheel angle in degrees to one of the ritual's equal sections, with the section count read
 * from the forest ritual settings.
 */
using Eltato.Data;
using UnityEngine;

namespace Eltato.SceneObjects.WheelRitual
{
    public class Wheel : MonoBehaviour
    {
        static WheelRitualSettings RitualSettings => GameSettings.Areas.Forest.WheelRitual;

        private static float SectionSize => 360f / RitualSettings.SectionCount;

        void OnDrawGizmos()
        {
        }

        public static int GetCurrentIndex(float angle)
        {
            // With 8 sections each spans 45 degrees, so 100 gives index 2; 360 or more clamps to 7
            // and negative angles clamp to 0.
            return Mathf.Clamp(Mathf.FloorToInt(angle / SectionSize), 0, RitualSettings.SectionCount - 1);
        }
    }
}
