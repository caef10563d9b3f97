/*
 * Defines the forest wheel ritual asset: wheel motion values, a section count, and per-section
 * symbol sprites and penalties. Each penalty chooses one outcome kind and carries the data that
 * kind may use.
 */
using System.Collections.Generic;
using Eltato.BattleSystem;
using Eltato.Shared.ExtensionMethods;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Forest/Ritual",
        fileName = "Wheel Ritual")]
    public class WheelRitualSettings : ScriptableObject
    {
        [SerializeField]
        [Range(0, 2)]
        private float smoothness;
        [SerializeField]
        private float maximumVelocity;
        [SerializeField]
        private int sectionCount;

        [Header("Symbol")]
        [SerializeField]
        private List<Sprite> ritualSymbols;

        [Header("Parameters")]
        [SerializeField]
        private float interactionTime;
        [SerializeField]
        private float stopVelocityOffset;
        [SerializeField]
        private List<Penalty> penalties;

        public float Smoothness => smoothness;
        public float MaximumVelocity => maximumVelocity;
        public int SectionCount => sectionCount;
        public List<Sprite> RitualSymbols => ritualSymbols;
        public float InteractionTime => interactionTime;
        public float StopVelocityOffset => stopVelocityOffset;
        public List<Penalty> Penalties => penalties;

        /// <summary>
        /// Unity runs this in the editor on load and after each Inspector edit. Both per-section
        /// lists are passed to SetSize with sectionCount and a null filler, which ties them to one
        /// count.
        /// </summary>
        private void OnValidate()
        {
            ritualSymbols.SetSize(sectionCount, null);
            penalties.SetSize(sectionCount, null);
        }
    }

    [System.Serializable]
    public class Penalty
    {
        public PenaltyType penaltyType;
        public List<Transform> enemyPrefabs;

        public DamageData damage;
        [Range(0f, 100f)] public float damagePercentage;
        [Range(0f, 100f)] public float manaPercentage;

        /// <summary>
        /// Unity saves enum fields as integers, so reordering or inserting values changes what
        /// existing assets mean.
        /// </summary>
        public enum PenaltyType
        {
            Victory, RegularDamage, PercentageDamage, ManaRemoval, EnemySpawn
        }
    }
}
