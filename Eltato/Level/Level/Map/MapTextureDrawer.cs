/*
 * Renders a MapData grid into a point-filtered RGBA texture, one square block of SlotSize pixels
 * per slot. LoopThrowMap walks every slot row by row, pairing each slot index with the pixel block
 * it owns, and hands both to a drawer callback. Rooms are filled first with a color from the
 * settings or from a caller-supplied function. Walls then go along sides that face another room,
 * an empty slot, the map edge or a different ForceWall setting, and door jambs are painted over
 * them last. Every write goes through PaintBlock, and nothing reaches the GPU until Apply is
 * called.
 */
using Eltato.Level.Shared;
using Eltato.Shared.Utils;
using UnityEngine;

namespace Eltato.Level.Level.Map
{
    public class MapTextureDrawer
    {
        /// <summary>
        /// Callback LoopThrowMap invokes once per slot with its index and the pixel block it
        /// covers.
        /// </summary>
        public delegate void DrawSlotFeature(SlotIndex slotIndex, SlotPixels pixels);
        public Texture2D Texture { get; }
        public Vector2Int Size => new(Texture.width, Texture.height);
        /// <summary>
        /// Pixels per slot side, taken from the texture width; integer division drops any
        /// remainder, e.g. a 16384-pixel texture over 2000 slots gives 8. The same value is used
        /// vertically.
        /// </summary>
        public int SlotSize => Size.x / map.RealSize.x;
        /// <summary>
        /// Wall thickness as a truncated percentage of SlotSize: SlotSize 10 at 25 percent gives 2
        /// pixels, and anything under 10 percent at that size gives 0.
        /// </summary>
        private int WallSize => (int)(SlotSize * settings.WallSizePercentage / 100f);
        /// <summary>
        /// Length of each door jamb, truncated the same way; the open gap left on a door side is
        /// SlotSize minus twice this, e.g. 10 - 2*3 = 4 pixels.
        /// </summary>
        private int DoorSize => (int)(SlotSize * settings.DoorSizePercentage / 100f);

        private readonly MapData map;
        private readonly MapSettings settings;
        private readonly System.Func<SlotIndex, Color> getRoomColor;
        /// <summary>
        /// 2^14 = 16384, the cap CreateTexture puts on each texture dimension.
        /// </summary>
        private static readonly int MaxTextureSize = Mathf.CeilToInt(Mathf.Pow(2, 14));

        /// <summary>
        /// Colors rooms by their area through GetRoomColor and defaults to 10 pixels per slot.
        /// </summary>
        public MapTextureDrawer(MapData data, MapSettings settings, int sizeMultiplier = 10)
        {
            this.map = data;
            this.settings = settings;

            this.Texture = CreateTexture(sizeMultiplier);

            this.getRoomColor = GetRoomColor;
        }

        /// <summary>
        /// Takes room colors from the caller's function and defaults to 1 pixel per slot.
        /// </summary>
        public MapTextureDrawer(MapData data, MapSettings settings, System.Func<SlotIndex, Color> getRoomColor, int sizeMultiplier = 1)
        {
            this.map = data;
            this.settings = settings;

            this.Texture = CreateTexture(sizeMultiplier);

            this.getRoomColor = getRoomColor;
        }

        /// <summary>
        /// Order matters: rooms overwrite whole blocks, walls go over room color, and doors put
        /// jambs on the sides DrawWalls left open.
        /// </summary>
        public void DrawMapAndWalls()
        {
            DrawRooms();
            DrawWalls();
            DrawDoors();
        }

        public void DrawRooms() => LoopThrowMap(DrawRoom);

        public void DrawWalls() => LoopThrowMap(DrawWalls);

        public void DrawDoors() => LoopThrowMap(DrawDoors);

        /// <summary>
        /// Uploads what SetPixels wrote; call it after drawing, since until then the changes stay
        /// on the CPU copy.
        /// </summary>
        public void Apply() => Texture.Apply();

        public void LoopThrowMap(DrawSlotFeature draw)
        {
            // y and x start at the negative half-size and advance through SlotIndex.SumIndex,
            // while yMatrix and xMatrix count from 0 to RealSize and give the pixel offset; slot
            // (xMatrix 2, yMatrix 3) at SlotSize 10 starts at pixel (20, 30).
            for (int y = -map.ySize, yMatrix = 0; yMatrix < map.RealSize.y; y = SlotIndex.SumIndex(y, 1), yMatrix++)
                for (int x = -map.xSize, xMatrix = 0; xMatrix < map.RealSize.x; x = SlotIndex.SumIndex(x, 1), xMatrix++)
                {
                    SlotIndex index = new(x, y);
                    var startPixel = new Vector2Int(xMatrix, yMatrix) * SlotSize;

                    draw(index, new SlotPixels(startPixel, SlotSize));
                }
        }

        public void PaintAll(Color color)
        {
            PaintBlock(Vector2Int.zero, Size, color);
        }

        public void PaintSlot(SlotIndex slotIndex, Color color)
        {
            // Converts the signed index to zero-based grid coordinates before scaling to pixels.
            Vector2Int slotRealIndex = map.SlotIndexToRegular(slotIndex);

            Vector2Int bottomLeftPixel = slotRealIndex * SlotSize;

            PaintBlock(bottomLeftPixel, SlotSize * Vector2Int.one, color);
        }

        public void PaintBlock(Vector2Int startPixel, Vector2Int size, Color color)
        {
            // A start beyond the texture paints nothing; otherwise both corners go through Clamp
            // with the texture size so a block running past the edge is cut there.
            if (startPixel.x > Size.x || startPixel.y > Size.y)
                return;

            Vector2Int upperPixel = (startPixel + size).Clamp(Size.x, Size.y);
            Vector2Int lowerPixel = (startPixel).Clamp(Size.x, Size.y);

            Vector2Int realSize = (upperPixel - lowerPixel).Clamp(Size.x, Size.y);

            // One color entry per pixel, as SetPixels takes width times height values.
            var colors = CollectionUtils.CreateRepeatedArray(realSize.x * realSize.y, color);

            Texture.SetPixels(lowerPixel.x, lowerPixel.y, realSize.x, realSize.y, colors);
        }

        #region drawers

        /// <summary>
        /// Fills the whole slot block, with the room color for a slot on the map and the background
        /// otherwise.
        /// </summary>
        private void DrawRoom(SlotIndex slotIndex, SlotPixels pixels)
        {
            if (map.IsValid(slotIndex))
            {
                Color roomColor = getRoomColor(slotIndex);

                PaintBlock(pixels.bottomLeft, Vector2Int.one * SlotSize, roomColor);
                return;
            }

            PaintBlock(pixels.bottomLeft, Vector2Int.one * SlotSize, settings.Background);
        }

        /// <summary>
        /// For each door side whose neighbour is on the map, non-empty and of a different room,
        /// paints two jambs, one at each end of that side, leaving the middle open. Left and right
        /// jambs are WallSize wide by DoorSize tall; up and down ones are the same dimensions
        /// swapped.
        /// </summary>
        private void DrawDoors(SlotIndex slotIndex, SlotPixels slotPixels)
        {
            var slot = map[slotIndex];

            if (map.IsValid(slotIndex) && !MapSlot.IsEmpty(slot))
            {
                var horizontalDoorSize = new Vector2Int(WallSize, DoorSize);
                var verticalDoorSize = new Vector2Int(DoorSize, WallSize);
                
                foreach (var side in CollectionUtils.IntSides)
                {
                    // The neighbour index is this index offset by the side direction, passed as a
                    // Vector2.
                    var sideIndex = slotIndex + (Vector2)side;
                    
                    if (!map.IsValid(sideIndex))
                    {
                        continue;
                    }
                    
                    var sideSlot = map[sideIndex];

                    if (!MapSlot.IsEmpty(sideSlot) && !MapSlot.HasSameRoom(slot, sideSlot))
                    {
                        if (side == Vector2Int.left && slot.HasDoorAt(DoorDirection.Left))
                        {
                            PaintBlock(slotPixels.bottomLeft, horizontalDoorSize, settings.WallDefault);
                            PaintBlock(slotPixels.topLeft + Vector2Int.down * DoorSize, horizontalDoorSize, settings.WallDefault);
                        }
                        else if (side == Vector2Int.right && slot.HasDoorAt(DoorDirection.Right))
                        {
                            PaintBlock(slotPixels.bottomRight + Vector2Int.left * WallSize, horizontalDoorSize, settings.WallDefault);
                            PaintBlock(slotPixels.topRight + Vector2Int.left * WallSize + Vector2Int.down * DoorSize, horizontalDoorSize, settings.WallDefault);
                        }
                        else if (side == Vector2Int.up && slot.HasDoorAt(DoorDirection.Up))
                        {
                            PaintBlock(slotPixels.topLeft + Vector2Int.down * WallSize, verticalDoorSize, settings.WallDefault);
                            PaintBlock(slotPixels.topRight + Vector2Int.down * WallSize + Vector2Int.left * DoorSize, verticalDoorSize, settings.WallDefault);
                        }
                        else if (side == Vector2Int.down && slot.HasDoorAt(DoorDirection.Down))
                        {
                            PaintBlock(slotPixels.bottomLeft, verticalDoorSize, settings.WallDefault);
                            PaintBlock(slotPixels.bottomRight - Vector2Int.right * DoorSize, verticalDoorSize, settings.WallDefault);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides per side whether a wall belongs there and paints it unless that side has a door;
        /// corners are still painted on door sides.
        /// </summary>
        private void DrawWalls(SlotIndex slotIndex, SlotPixels slotPixels)
        {
            var slot = map[slotIndex];

            if (slot.IsEmpty())
                return;

            foreach (var side in CollectionUtils.IntSides)
            {
                var sideIndex = slotIndex + (Vector2)side;

                var sideSlot = SlotAt(sideIndex);
                // A neighbour off the map is not counted as a border but as another room, so the
                // map's edge gets a wall.
                var isBorderOfMap = sideSlot != null && sideSlot.IsEmpty();
                var hasDifferentRoom = !isBorderOfMap && (sideSlot == null || !MapSlot.HasSameRoom(sideSlot, slot));
                // A wall also appears where this slot and its neighbour disagree on ForceWall; an
                // empty neighbour counts as not forcing one, so a ForceWall slot next to an empty
                // slot gets a wall on that ground too.
                var hasDifferentForceWallType = slot.ForceWall != (!MapSlot.IsEmpty(sideSlot) && sideSlot.ForceWall);
                
                if (isBorderOfMap || hasDifferentForceWallType || hasDifferentRoom)
                {
                    if (!slot.HasDoorAt(side.ToDoorDirection()))
                    {
                        PaintWalls(slotPixels, side, settings.WallDefault);
                    }

                    PaintCorners(slotIndex, slotPixels, side, settings.WallDefault);
                }
            }
        }

        /// <summary>
        /// Paints a full-length strip WallSize thick along the inner edge of the given side.
        /// </summary>
        private void PaintWalls(SlotPixels slotPixels, Vector2Int side, Color wallColor)
        {
            var verticalWallSize = new Vector2Int(WallSize, SlotSize);
            var horizontalWallSize = new Vector2Int(SlotSize, WallSize);

            if (side == Vector2Int.left)
                PaintBlock(slotPixels.bottomLeft, verticalWallSize, wallColor);
            else if (side == Vector2Int.right)
                PaintBlock(slotPixels.bottomRight + Vector2Int.left * WallSize, verticalWallSize, wallColor);
            else if (side == Vector2Int.up)
                PaintBlock(slotPixels.topLeft + Vector2Int.down * WallSize, horizontalWallSize, wallColor);
            else if (side == Vector2Int.down)
                PaintBlock(slotPixels.bottomLeft, horizontalWallSize, wallColor);
        }
        
        /// <summary>
        /// Fills WallSize squares at the ends of a left or right wall; up and down sides paint no
        /// corners. A corner is painted when the diagonal neighbour on that side belongs to this
        /// slot's room and the slot directly above or below is non-empty.
        /// </summary>
        private void PaintCorners(SlotIndex index, SlotPixels slotPixels, Vector2Int side, Color wallColor)
        {
            var slot = map[index];
            var upperSlot = SlotAt(index + Vector2.up);
            var bottomSlot = SlotAt(index + Vector2.down);
            
            if (side == Vector2Int.left)
            {
                var leftUpperSlot = SlotAt(index + Vector2.up + Vector2.left);
                var bottomLeftSlot = SlotAt(index + Vector2.down + Vector2.left);
                if (!MapSlot.IsEmpty(leftUpperSlot) && leftUpperSlot.HasSameRoom(slot) && !MapSlot.IsEmpty(upperSlot))
                {
                    PaintBlock(slotPixels.topLeft, Vector2Int.one * WallSize, wallColor);
                }

                if (!MapSlot.IsEmpty(bottomLeftSlot) && bottomLeftSlot.HasSameRoom(slot) && !MapSlot.IsEmpty(bottomSlot))
                {
                    // This square starts WallSize below the slot's bottom edge, so it lands in the
                    // block of the slot beneath.
                    PaintBlock(slotPixels.bottomLeft + Vector2Int.down * WallSize, Vector2Int.one * WallSize, wallColor);
                }
            }
            else if (side == Vector2Int.right)
            {
                var rightUpperSlot = SlotAt(index + Vector2.up + Vector2.right);
                var bottomRightPixel = SlotAt(index + Vector2.down + Vector2.right);
                if (!MapSlot.IsEmpty(rightUpperSlot) && rightUpperSlot.HasSameRoom(slot) && !MapSlot.IsEmpty(upperSlot))
                {
                    PaintBlock(slotPixels.topRight + Vector2Int.left * WallSize, Vector2Int.one * WallSize, wallColor);
                }

                if (!MapSlot.IsEmpty(bottomRightPixel) && bottomRightPixel.HasSameRoom(slot) && !MapSlot.IsEmpty(bottomSlot))
                {
                    PaintBlock(slotPixels.bottomRight + Vector2Int.down * WallSize + Vector2Int.left * WallSize, Vector2Int.one * WallSize,
                        wallColor);
                }
            }
        }

        /// <summary>
        /// The slot at the index, or null off the map.
        /// </summary>
        private MapSlot SlotAt(SlotIndex index) => map.IsValid(index) ? map[index] : null;

        #endregion

        #region room color

        /// <summary>
        /// Background for off-map or empty slots; otherwise the color the settings give the room's
        /// SlotArea.
        /// </summary>
        private Color GetRoomColor(SlotIndex index)
        {
            if (!map.IsValid(index))
                return settings.Background;

            if (MapSlot.IsEmpty(map[index]))
                return settings.Background;

            return settings.GetAreaColor(map.GetSlotRoom(index).SlotArea);
        }

        /// <summary>
        /// Each side is RealSize times the multiplier, capped at 16384: the excess over the cap is
        /// clamped at zero and subtracted, so 2000 slots at 10 gives 16384 while 500 at 10 stays
        /// 5000.
        /// </summary>
        private Texture2D CreateTexture(int sizeMultiplier)
        {
            var size = map.RealSize * sizeMultiplier;
            var subSize = size - Vector2Int.one * MaxTextureSize;
            subSize.x = Mathf.Clamp(subSize.x, 0, int.MaxValue);
            subSize.y = Mathf.Clamp(subSize.y, 0, int.MaxValue);
            size -= subSize;
            
            var texture = new Texture2D(size.x, size.y, TextureFormat.RGBA32, false);
            // Point filtering keeps slot edges hard when the texture is scaled up; no mipmaps are
            // created.
            texture.filterMode = FilterMode.Point;
            texture.wrapMode = TextureWrapMode.Clamp;
            return texture;
        }

        #endregion
    }
}
