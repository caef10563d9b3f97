/*
 * Holds the map screen's settings as an asset: which MapData to show, the icon sprites per
 * reference type, sizing, zoom and movement tuning, and the colours for the background, walls and
 * each game area. MapDrawer reads it through MapManager for canvas size, icon scale, background
 * colour and icons. The two lookup methods map enum values to a sprite or a colour, with a
 * fallback for values that have no case.
 */
using Eltato.Shared.Enums;
using UnityEngine;

namespace Eltato.Level
{
    [CreateAssetMenu(fileName = "MapSettings", menuName = "Scriptable Objects/Settings Global/Map")]
    public class MapSettings : ScriptableObject
    {
        [SerializeField] private MapData mapData;

        [SerializeField] private Sprite savePointIcon;
        [SerializeField] private Sprite sellerIcon;
        [SerializeField] private Sprite portalIcon;
        [SerializeField] private Sprite pointOfInterestIcon;

        /// <summary>
        /// Multiplies RealSize to give each map image's canvas size. The Range attributes here only
        /// bound inspector edits, not values set from code.
        /// </summary>
        [SerializeField, Range(10, 500)] private int mapScale = 100;
        /// <summary>
        /// Icon size relative to one slot; values above 1 make icons larger than their slot.
        /// </summary>
        [SerializeField, Range(0.1f, 1.5f)] private float iconsScaleMultiplier = 0.9f;
        [SerializeField, Range(0, 50)] private float doorSizePercentage = 40;
        [SerializeField, Range(0, 50)] private float wallSizePercentage = 30;
        /// <summary>
        /// Zoom and speed values have no range limits in the inspector.
        /// </summary>
        [SerializeField] private float maxZoomScale = 1;
        [SerializeField] private float defaultZoomScale = 0.3f;
        [SerializeField] private float moveSpeed = 2;
        [SerializeField] private float fastTravelMoveSpeed = 10;
        [SerializeField, Range(0, 90)] private float maxNavigationAngle = 50;
        /// <summary>
        /// Colours are written as 0 to 255 channel values divided by 255. The background colour is
        /// also the cover paint for undiscovered rooms and the fallback for unlisted areas.
        /// </summary>
        [SerializeField] private Color background = new(8f / 255f, 13f / 255f, 18f / 255f, 1);
        [SerializeField] private Color wallDefault = new(137.0f / 255.0f, 167.0f / 255.0f, 179 / 255.0f, 1);
        [SerializeField] private Color caveFill = new(11f / 255f, 85f / 255f, 128f / 255f, 1);
        [SerializeField] private Color cityFill = new(161f / 255f, 99f / 255f, 63f / 255f, 1);
        [SerializeField] private Color forestFill = new(6f / 255f, 140f / 255f, 117f / 255f, 1);
        [SerializeField] private Color cathedralFill = new(125f / 255f, 24f / 255f, 128f / 255f, 1);
        /// <summary>
        /// Float, Eltato and Terrakan share one default fill, so they look the same until they
        /// are recoloured in the asset.
        /// </summary>
        [SerializeField] private Color floatFill = new(173f / 255f, 33f / 255f, 38f / 255f, 1);
        [SerializeField] private Color templeFill = new(6f / 255f, 136f / 255f, 150f / 255f, 1);
        [SerializeField] private Color eltatoFill = new(173f / 255f, 33f / 255f, 38f / 255f, 1);
        [SerializeField] private Color terrakanFill = new(173f / 255f, 33f / 255f, 38f / 255f, 1);


        public MapData MapData => mapData;

        public Color Background => background;
        public Color WallDefault => wallDefault;
        public float WallSizePercentage => wallSizePercentage;
        public float DoorSizePercentage => doorSizePercentage;
        public float MaxZoomScale => maxZoomScale;
        public float DefaultZoomScale => defaultZoomScale;
        public float MoveSpeed => moveSpeed;
        public float MaxNavigationAngle => maxNavigationAngle;
        public float FastTravelMoveSpeed => fastTravelMoveSpeed;
        public int MapScale => mapScale;
        public float IconsScaleMultiplier => iconsScaleMultiplier;

        /// <summary>
        /// Types without a case return null, which MapDrawer treats as having no icon.
        /// </summary>
        public Sprite GetIconSprite(ReferenceType iconType) => iconType switch
        {
            ReferenceType.SavePoint => savePointIcon,
            ReferenceType.Seller => sellerIcon,
            ReferenceType.Portal => portalIcon,
            ReferenceType.PointOfInterest => pointOfInterestIcon,
            _ => null
        };

        /// <summary>
        /// Areas without a case get the background colour, so they blend into empty map space.
        /// </summary>
        public Color GetAreaColor(GameArea area) => area switch
        {
            GameArea.Cave => caveFill,
            GameArea.City => cityFill,
            GameArea.Forest => forestFill,
            GameArea.Cathedral => cathedralFill,
            GameArea.Float => floatFill,
            GameArea.Temple => templeFill,
            GameArea.Eltato => eltatoFill,
            GameArea.Terrakan => terrakanFill,
            _ => background
        };
    }
}
