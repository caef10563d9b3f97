/*
 * Exposes each of the five serialized references through a getter-only property, so other code can
 * read the assigned assets while only the inspector sets them.
 */
using System;
using UnityEngine;

namespace Eltato.Data
{
    /// <summary>
    /// Serializable container holding one settings asset per enemy of the Eltato area.
    /// </summary>
    [Serializable]
    public class EltatoSettings
    {
        /// <summary>
        /// SerializeField keeps these private fields editable in the inspector without making them
        /// public.
        /// </summary>
        [SerializeField] private ElderutamarSettings elderutamar;
        [SerializeField] private FlameDeepOneSettings flameDeepOne;
        [SerializeField] private FlameSlimeSettings flameSlime;
        [SerializeField] private KrakenSettings kraken;
        [SerializeField] private EnergyZombieSettings energyZombie;

        public ElderutamarSettings Elderutamar => elderutamar;
        public FlameDeepOneSettings FlameDeepOne => flameDeepOne;
        public FlameSlimeSettings FlameSlime => flameSlime;
        public KrakenSettings Kraken => kraken;
        public EnergyZombieSettings EnergyZombie => energyZombie;
    }
}
