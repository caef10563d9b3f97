/*
 * Serializable container, edited inline wherever it is declared, that gathers the Forest area's
 * eleven settings assets. Each is assigned once in the inspector and read back through getter-only
 * properties.
 */
using UnityEngine;

namespace Eltato.Data
{
    [System.Serializable]
    public class ForestSettings
    {
        /// <summary>
        /// Fields are private and serialized so the inspector can set them while code can only read
        /// them. An unassigned slot yields a null reference from its getter.
        /// </summary>
        [SerializeField] private WheelRitualSettings wheelRitual;
        [SerializeField] private SmallInsectSettings smallInsect;
        [SerializeField] private MagicTotemSettings magicTotem;
        [SerializeField] private FlameTotemSettings flameTotem;
        [SerializeField] private TongueZombieSettings tongueZombie;
        [SerializeField] private VomitZombieSettings vomitZombie;
        [SerializeField] private BigEyeSettings bigEye;
        [SerializeField] private BigInsectSettings bigInsect;
        [SerializeField] private PlantWomanSettings plantWoman;
        [SerializeField] private InsectHiveSettings insectHive;
        [SerializeField] private GolemSettings golem;

        /// <summary>
        /// Getters return the stored reference directly, so a change made to a returned asset is
        /// seen by every reader of that asset.
        /// </summary>
        public WheelRitualSettings WheelRitual { get => wheelRitual; }
        public SmallInsectSettings SmallInsect { get => smallInsect; }
        public MagicTotemSettings MagicTotem { get => magicTotem; }
        public FlameTotemSettings FlameTotem { get => flameTotem; }
        public TongueZombieSettings TongueZombie { get => tongueZombie; }
        public VomitZombieSettings VomitZombie { get => vomitZombie; }
        public BigEyeSettings BigEye { get => bigEye; }
        public BigInsectSettings BigInsect { get => bigInsect; }
        public PlantWomanSettings PlantWoman { get => plantWoman; }
        public InsectHiveSettings InsectHive { get => insectHive; }
        public GolemSettings Golem { get => golem; }
    }
}
