/*
 * Builds the in-game map display from the level's MapData. Four texture layers are drawn into
 * static MapTextureDrawer objects and shown in RawImages: rooms, walls with doors, covers, and
 * background. Icons and a player indicator are placed over them. CreateTextures must run before
 * any MapDrawer wakes, since Awake reads the drawers' textures. Each enable clears covers from
 * discovered slots and moves the indicator to the current slot. The remaining methods convert
 * between slot indices, texture pixels and world positions to pan and zoom the movable area.
 */
using System.Collections.Generic;
using Eltato.Level.Level.Map;
using Eltato.Level.Map;
using Eltato.Shared.ExtensionMethods;
using UnityEngine;
using UnityEngine.UI;

namespace Eltato.Level
{
    /// <summary>
    /// Pixel corners of one square slot; e.g. start (20, 10) with size 10 gives bottom right (30,
    /// 10), top left (20, 20) and top right (30, 20).
    /// </summary>
    public struct SlotPixels
    {
        public readonly Vector2Int bottomLeft;
        public readonly Vector2Int topLeft;
        public readonly Vector2Int topRight;
        public readonly Vector2Int bottomRight;

        public SlotPixels(Vector2Int startPixel, int slotSize)
        {
            bottomLeft = startPixel;
            bottomRight = startPixel + Vector2Int.right * slotSize;
            topLeft = startPixel + Vector2Int.up * slotSize;
            topRight = startPixel + Vector2Int.one * slotSize;
        }
    }

    public class MapDrawer : MonoBehaviour
    {
        [SerializeField] private RawImage mapImage;
        [SerializeField] private RawImage wallsImage;
        [SerializeField] private RawImage coverImage;
        [SerializeField] private RawImage backgroundImage;
        [SerializeField] private Image playerIndicator;
        [SerializeField] private Image iconTemplate;
        [SerializeField] private Transform movableArea;
        [SerializeField] private bool coverUndiscoveredSlots = true;

        /// <summary>
        /// Static, so every MapDrawer instance shares these textures and each CreateTextures call
        /// replaces them.
        /// </summary>
        private static MapTextureDrawer mapDrawer;
        private static MapTextureDrawer backgroundDrawer;
        private static MapTextureDrawer wallsDrawer;
        private static MapTextureDrawer coverDrawer;
        /// <summary>
        /// Non-empty slots still hidden on the cover layer; a slot leaves this list when uncovered,
        /// so it is cleared only once.
        /// </summary>
        private readonly List<SlotIndex> coveredSlots = new();
        private Vector2 slotRealSize;

        public Vector2 Position
        {
            get => movableArea.position;
            set => movableArea.position = value;
        }

        private static MapSettings Settings => MapManager.Settings;

        private static List<Vector2> DiscoveredSlots => MapManager.DiscoveredSlots;
        
        private static MapData Map => Settings.MapData;

        public static void CreateTextures()
        {
            mapDrawer = new MapTextureDrawer(Map, Settings, 10);
            wallsDrawer = new MapTextureDrawer(Map, Settings, 10);
            coverDrawer = new MapTextureDrawer(Map, Settings, 10);
            backgroundDrawer = new MapTextureDrawer(Map, Settings, 10);

            DrawMap();
        }

        private void Awake()
        {
            mapImage.texture = mapDrawer.Texture;
            wallsImage.texture = wallsDrawer.Texture;
            coverImage.texture = coverDrawer.Texture;
            backgroundImage.texture = backgroundDrawer.Texture;

            // All layers get the same canvas size, the full map scaled by MapScale; e.g. quadrant
            // size 5 by 4 gives RealSize 10 by 8 and, at scale 100, 1000 by 800.
            var totalSize = Map.RealSize * Settings.MapScale;
            mapImage.rectTransform.SetCanvasSize(totalSize);
            wallsImage.rectTransform.SetCanvasSize(totalSize);
            coverImage.rectTransform.SetCanvasSize(totalSize);
            backgroundImage.rectTransform.SetCanvasSize(totalSize);

            // One slot's pixel size in world units; the indicator fills one slot and icons are
            // scaled from it by IconsScaleMultiplier.
            var slotCanvasSize = PixelToWorldSize(mapDrawer.SlotSize * Vector2.one);
            playerIndicator.rectTransform.SetWorldSize(slotCanvasSize);
            iconTemplate.rectTransform.SetWorldSize(slotCanvasSize * Settings.IconsScaleMultiplier);

            mapDrawer.LoopThrowMap(DisplayIconAtSlot);

            // The cover layer starts transparent and only non-empty slots are painted, in the
            // background colour, so hidden rooms look like empty space.
            coverDrawer.PaintAll(Color.clear);
            coverDrawer.LoopThrowMap(DrawCovers);
            coverDrawer.Apply();
        }

        private void OnEnable()
        {
            CoverSlots();
            playerIndicator.transform.position = IndexToWorldPosition(LevelManager.CurrentIndex);
        }

        private static void DrawMap()
        {
            mapDrawer.DrawRooms();

            // Walls and doors go on a transparent layer so the room layer below shows through.
            wallsDrawer.PaintAll(Color.clear);
            wallsDrawer.DrawWalls();
            wallsDrawer.DrawDoors();

            backgroundDrawer.PaintAll(Settings.Background);

            mapDrawer.Apply();
            wallsDrawer.Apply();
            backgroundDrawer.Apply();
        }

        private void CoverSlots()
        {
            coverImage.gameObject.SetActive(coverUndiscoveredSlots);
            RemoveDiscoveredCovers();
        }

        public void CentralizeMap(SlotIndex slot)
        {
            Position = GetCentralizedPosition(slot);
        }

        public Vector2 GetCentralizedPosition(SlotIndex slot)
        {
            // The shift that brings the slot's world position onto the parent's position; e.g.
            // parent at (0, 0), slot at (3, 2) and Position (1, 1) give (-2, -1).
            var displacement = (Vector2)transform.parent.position - IndexToWorldPosition(slot);
            return Position + displacement;
        }

        public void SetScale(float zoomScale)
        {
            movableArea.ScaleAround(transform.parent.position, Vector3.one * zoomScale);
        }

        private void DisplayIconAtSlot(SlotIndex slotIndex, SlotPixels pixels)
        {
            var slot = Map[slotIndex];

            if (slot.IsEmpty()) return;

            var iconSprite = Settings.GetIconSprite(slot.ReferenceType);
            // Slot types without an icon sprite get no icon.
            if (!iconSprite) return;

            var iconPosition = IndexToWorldPosition(slotIndex);
            // Icons are children of the map image, so they move and scale with it.
            var instance = Instantiate(iconTemplate, mapImage.transform);
            instance.transform.position = iconPosition;
            instance.gameObject.SetActive(true);
            instance.sprite = iconSprite;
        }

        private void DrawCovers(SlotIndex slotIndex, SlotPixels pixels)
        {
            if (Map[slotIndex].IsEmpty()) return;

            coveredSlots.Add(slotIndex);

            coverDrawer.PaintBlock(pixels.bottomLeft, Vector2Int.one * coverDrawer.SlotSize, Settings.Background);
        }

        private void RemoveDiscoveredCovers()
        {
            foreach (var slot in DiscoveredSlots)
            {
                // Skips discovered slots that were already uncovered or never covered because they
                // are empty.
                if (!coveredSlots.Contains(slot)) continue;

                coverDrawer.PaintSlot(slot, Color.clear);
                coveredSlots.Remove(slot);
            }

            // A single Apply after all the covers are painted.
            coverDrawer.Apply();
        }

        public Vector2 IndexToWorldPosition(SlotIndex index)
        {
            // The image's first world corner serves as the map origin. Regular index times slot
            // size plus half a slot gives the slot's centre pixel; e.g. slot size 10 and regular
            // (2, 1) give pixel (25, 15).
            var mapCorner = (Vector2)mapImage.rectTransform.GetWorldCorners()[0];
            var regularIndex = (Vector2)Map.SlotIndexToRegular(index);
            var halfSlot = Vector2.one * (mapDrawer.SlotSize * 0.5f);
            var position = PixelToWorldSize((regularIndex * mapDrawer.SlotSize) + halfSlot);
            return mapCorner + position;
        }

        private Vector2 PixelToWorldSize(Vector2 pixel)
        {
            var scale = mapImage.rectTransform.GetRealSize();
            // Converts by proportion: the pixel over the texture size, times the image's size.
            // InverseLerp clamps, so pixels past the texture end at the image edge; e.g. texture
            // width 40 and image width 400 turn pixel 25 into 250.
            var lerpX = Mathf.InverseLerp(0, mapDrawer.Size.x, pixel.x);
            var lerpY = Mathf.InverseLerp(0, mapDrawer.Size.y, pixel.y);
            var resultX = Mathf.Lerp(0, scale.x, lerpX);
            var resultY = Mathf.Lerp(0, scale.y, lerpY);
            return new Vector2(resultX, resultY);
        }
    }
}
