/*
 * Game-wide tuning that belongs to no single area, enemy or screen: damage ticks and repeats,
 * the steal orb's flight, ritual and arena timings, and the thresholds of a few achievements.
 */
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Global/General", fileName = nameof(GeneralSettings))]
    public class GeneralSettings : ScriptableObject
    {
        [Header("Damage")]
        [SerializeField, Min(0.01f)] private float tickDamageTimePerTick = 1f;
        /// <summary>
        /// Seconds between two hits of a hit box that keeps touching its target.
        /// </summary>
        [SerializeField, Min(0.01f)] private float stayDamageFrequency = 0.5f;

        [Header("Steal Orb")]
        [SerializeField] private float stealOrbMoveSpeed = 8f;
        [SerializeField] private float stealOrbRotationSpeed = 360f;

        [Header("Rituals")]
        [SerializeField, Range(0, 100)] private float caveRitualDamagePercentage = 10f;
        [SerializeField] private float tripleGargoyleTriggerTime = 3f;

        [Header("Achievements")]
        [SerializeField, Min(1)] private int highLevel = 50;
        [SerializeField, Min(1)] private int notesCount = 20;

        public float TickDamageTimePerTick => tickDamageTimePerTick;
        public float StayDamageFrequency => stayDamageFrequency;
        public float StealOrbMoveSpeed => stealOrbMoveSpeed;
        public float StealOrbRotationSpeed => stealOrbRotationSpeed;
        public float CaveRitualDamagePercentage => caveRitualDamagePercentage;
        public float TripleGargoyleTriggerTime => tripleGargoyleTriggerTime;
        public int HighLevel => highLevel;
        public int NotesCount => notesCount;
    }
}
