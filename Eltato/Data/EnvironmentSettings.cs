/*
 * Root settings asset that links the settings groups: alchemy, areas, general, items, map,
 * platform, player, scene objects, shop and UI. Each field is a serialized reference set in the
 * Inspector and exposed through a read-only property. Callers reach area data through
 * AreasSettings and then, for example, Temple.
 */
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Data/Environment Settings",
        fileName = nameof(EnvironmentSettings))]
    public class EnvironmentSettings : ScriptableObject
    {
        /// <summary>
        /// Nothing here checks assignment, so an empty slot in the Inspector comes back as null
        /// from its property.
        /// </summary>
        [SerializeField]
        private AlchemySettings alchemySettings;
        [SerializeField]
        private AreasSettings areasSettings;
        [SerializeField]
        private GeneralSettings generalSettings;
        [SerializeField]
        private ItemSettings itemSettings;
        [SerializeField]
        private Level.MapSettings mapSettings;
        [SerializeField]
        private PlatformSettings platformSettings;
        [SerializeField]
        private PlayerSettings playerSettings;
        [SerializeField]
        private SceneObjectsSettings sceneObjectsSettings;
        [SerializeField]
        private ShopSettings shopSettings;
        [SerializeField]
        private UISettings uiSettings;


        public AlchemySettings AlchemySettings => alchemySettings;

        public AreasSettings AreasSettings => areasSettings;

        public GeneralSettings GeneralSettings => generalSettings;

        public ItemSettings ItemSettings => itemSettings;

        public Level.MapSettings MapSettings => mapSettings;

        public PlatformSettings PlatformSettings => platformSettings;

        public PlayerSettings PlayerSettings => playerSettings;

        public SceneObjectsSettings SceneObjectsSettings => sceneObjectsSettings;

        public ShopSettings ShopSettings => shopSettings;

        public UISettings UISettings => uiSettings;
    }
}
