/*
 * Gathers the settings of ten cave enemies into one serializable block, so a single inspector
 * field can hold all of their references. Each reference is a private serialized field that is
 * exposed only through a getter-only property.
 */
using UnityEngine;

namespace Eltato.Data {
    [System.Serializable]
    public class CaveSettings {
        [SerializeField]
        private ShaknaSettings shakna;

        [SerializeField]
        private BatSettings bat;

        [SerializeField]
        private SmallFishSettings smallFish;

        [SerializeField]
        private DeepOneSettings deepOne;

        [SerializeField]
        private SmallSpiderSettings smallSpider;

        [SerializeField]
        private FrostGhostSettings frostGhost;

        [SerializeField]
        private LordFrostGhostSettings lordFrostGhost;

        [SerializeField]
        private SlimeSettings slime;
        
        [SerializeField]
        private SpiderSettings spider;

        [SerializeField]
        private SeaSerpentSettings seaSerpent;

        /// <summary>
        /// The properties have no setter, so callers cannot swap a reference. The returned settings
        /// objects do expose public fields, though, and writing to one changes the same object
        /// every other caller of that property receives.
        /// </summary>
        public BatSettings Bat => bat;
        public SlimeSettings Slime => slime;
        public SmallFishSettings SmallFish => smallFish;
        public DeepOneSettings DeepOne => deepOne;
        public SmallSpiderSettings SmallSpider => smallSpider;
        public FrostGhostSettings FrostGhost => frostGhost;
        public LordFrostGhostSettings LordFrostGhost => lordFrostGhost;
        public ShaknaSettings Shakna => shakna;
        public SpiderSettings Spider => spider;
        public SeaSerpentSettings SeaSerpent => seaSerpent;

    }
}
