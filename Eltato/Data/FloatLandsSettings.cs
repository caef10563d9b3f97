/*
 * Serializable container, not an asset itself, that holds references to the FloatLands settings
 * assets. They are assigned in the inspector and read through getter-only properties.
 */
using UnityEngine;

namespace Eltato.Data
{
    [System.Serializable]
    public class FloatLandsSettings
    {
        /// <summary>
        /// Slots left unassigned in the inspector come back from the getters as null references.
        /// </summary>
        [SerializeField] private ArenaSettings arena;
        [SerializeField] private TribalWarriorSettings tribalWarrior;
        [SerializeField] private TribalWomanSettings tribalWoman;
        [SerializeField] private WormBabySettings wormBaby;
        [SerializeField] private TribalGiantSettings tribalGiant;
        [SerializeField] private BirdSettings bird;

        public ArenaSettings Arena { get => arena; }
        public TribalWarriorSettings TribalWarrior { get => tribalWarrior; }
        public TribalWomanSettings TribalWoman { get => tribalWoman; }
        public WormBabySettings WormBaby { get => wormBaby; }
        public TribalGiantSettings TribalGiant { get => tribalGiant; }
        public BirdSettings Bird { get => bird; }
    }
}
