/*
 * The game's settings in one place: the settings root asset is loaded once through the asset
 * manager on first use, and each group of settings is handed out from it.
 */
using Eltato.AssetManagement;
using Eltato.Data;
using Eltato.Level;

namespace Eltato
{
    public static class GameSettings
    {
        /// <summary>
        /// Address of the settings root asset.
        /// </summary>
        private const string EnvironmentSettingsAddress = "Settings/EnvironmentSettings";

        private static EnvironmentSettings environmentSettings;

        private static EnvironmentSettings Settings
        {
            get
            {
                if (!environmentSettings)
                {
                    environmentSettings = AssetManager.LoadAssetSync<EnvironmentSettings>(EnvironmentSettingsAddress);
                }
                return environmentSettings;
            }
        }

        public static AlchemySettings Alchemy => Settings.AlchemySettings;
        public static AreasSettings Areas => Settings.AreasSettings;
        public static GeneralSettings General => Settings.GeneralSettings;
        public static ItemSettings Item => Settings.ItemSettings;
        public static MapSettings Map => Settings.MapSettings;
        public static PlatformSettings Platform => Settings.PlatformSettings;
        public static PlayerSettings Player => Settings.PlayerSettings;
        public static SceneObjectsSettings SceneObjects => Settings.SceneObjectsSettings;
        public static ShopSettings Shop => Settings.ShopSettings;
        public static UISettings UI => Settings.UISettings;
    }
}
