using System;
using System.Collections.Generic;
using Eltato.Level;
using Eltato.Level.Map;
using Eltato.Shared.Enums;
using Eltato.UI.Gameplay;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// The level's map on a 4 x 4 map (xSize and ySize 2): a two-cell cave room across the top middle,
    /// (-1, 1) and (1, 1), and a one-cell forest room at (-1, -1); every other cell empty.
    /// </summary>
    public class MapTests : EngineTest, IDisposable
    {
        private readonly UIScene scene = new UIScene();
        private readonly MapSettings settings;

        public MapTests()
        {
            var map = ScriptableObject.CreateInstance<MapData>();
            map.SetSize(new Vector2Int(2, 2));
            foreach (int x in new[] { -2, -1, 1, 2 })
                foreach (int y in new[] { -2, -1, 1, 2 })
                    map[new SlotIndex(x, y)] = new MapSlot(new SlotIndex(x, y));
            Room(map, new SlotIndex(-1, 1), new SlotIndex(-1, 1), GameArea.Cave);
            Room(map, new SlotIndex(1, 1), new SlotIndex(-1, 1), GameArea.Cave);
            Room(map, new SlotIndex(-1, -1), new SlotIndex(-1, -1), GameArea.Forest);
            settings = ScriptableObject.CreateInstance<MapSettings>().Set("mapData", map);
        }

        public void Dispose()
        {
            MapManager.Dispose();
            scene.Dispose();
        }

        private static void Room(MapData map, SlotIndex index, SlotIndex room, GameArea area)
        {
            map[index] = new MapSlot(index) { SlotType = SlotType.Room, RoomIndex = room, SlotArea = area };
        }

        [Fact]
        public void SavedSlotsOffTheMapAreDroppedAndTheRateCountsTheRooms()
        {
            var saved = new List<Vector2> { new Vector2(-1, 1), new Vector2(9, 9), new Vector2(2, 2) };
            MapManager.SetMapSettings(settings, saved);

            Assert.Equal(new[] { new Vector2(-1, 1) }, saved);
            Assert.Equal(100f / 3f, MapManager.GetExplorationRate(), 3);
            Assert.True(MapManager.HasBeenDiscovered(new SlotIndex(-1, 1)));
            MapManager.ExploreAll();
            Assert.Equal(100f, MapManager.GetExplorationRate());
        }

        [Fact]
        public void TheMapUncoversTheExploredCellsAndKeepsTheOthersCovered()
        {
            MapManager.SetMapSettings(settings, new List<Vector2> { new Vector2(-1, 1) });
            MapDrawer.CreateTextures();
            var drawer = scene.Make<MapDrawer>();
            Color Pixel(string image, int x, int y) => ((Texture2D)drawer.Get<RawImage>(image).texture).GetPixel(x, y);

            // 10 pixels a cell: (-1, 1) is the block from (10, 20), (1, 1) from (20, 20), (-1, -1) from (10, 10).
            Assert.Equal(Color.clear, Pixel("coverImage", 15, 25));
            Assert.Equal(settings.Background, Pixel("coverImage", 25, 25));
            Assert.Equal(settings.Background, Pixel("coverImage", 15, 15));
            Assert.Equal(Color.clear, Pixel("coverImage", 35, 35));
            Assert.Equal(settings.GetAreaColor(GameArea.Cave), Pixel("mapImage", 25, 25));
            Assert.Equal(settings.GetAreaColor(GameArea.Forest), Pixel("mapImage", 15, 15));
            Assert.Equal(settings.WallDefault, Pixel("wallsImage", 11, 29));
            Assert.Equal(Color.clear, Pixel("wallsImage", 20, 25));
        }

        [Fact]
        public void TheMapScreenShowsTheExplorationRateAndClosesOnCancel()
        {
            MapManager.SetMapSettings(settings, new List<Vector2> { new Vector2(-1, 1) });
            MapDrawer.CreateTextures();
            var screen = scene.Make<MapScreen>();
            bool closed = false;
            screen.Get<UnityEvent>("onCloseScreen").AddListener(() => closed = true);

            Assert.Equal($"{100f / 3f:0.00}%", screen.Get<TextMeshProUGUI>("explorationRate").text);
            UIScene.Tap("UI/Cancel");
            Assert.False(closed);
            EngineLoop.Step(0.02f);
            Assert.True(closed);
        }
    }
}
