/*
 * Asset grouping the per-area settings for cave, forest, city, temple, cathedral, float lands and
 * Eltato, each exposed through a read-only property. Temple is a plain serializable class, so
 * its enemy references are stored inside this asset's data.
 */
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Global/Areas",
        fileName = nameof(AreasSettings))]
    public class AreasSettings : ScriptableObject
    {
        [SerializeField]
        private CaveSettings cave;
        [SerializeField]
        private ForestSettings forest;
        [SerializeField]
        private CitySettings city;
        /// <summary>
        /// TempleSettings is serialized by value, so editing it here edits this asset rather than a
        /// separate one.
        /// </summary>
        [SerializeField]
        private TempleSettings temple;
        [SerializeField]
        private CathedralSettings cathedral;
        [SerializeField]
        private FloatLandsSettings floatLands;
        [SerializeField]
        private EltatoSettings eltato;

        public CaveSettings Cave => cave;
        public ForestSettings Forest => forest;
        public CitySettings City => city;
        public TempleSettings Temple => temple;
        public CathedralSettings Cathedral => cathedral;
        public FloatLandsSettings FloatLands => floatLands;
        public EltatoSettings Eltato => eltato;
    }
}
