/*
 * Tests the Verlet solver on its own and through the cape and cloth flag components that feed it
 * dots. Solve moves the dots before it returns but relaxes the links on the thread pool. Tests
 * therefore poll with a two-second spin wait until IsCalculatingConstraint drops before they read
 * settled positions. The cape test also loads a one-room map through LevelManager to show that
 * moving the pivot to a room entrance lays the chain out again.
 */
using System.Linq;
using System.Threading;
using Eltato.Effects.Simulation;
using Eltato.Level;
using UnityEngine;
using UnityEngine.AddressableAssets;
using Xunit;

namespace Eltato.Tests
{
    public class SimulationTests : EngineTest
    {
        /// <summary>
        /// SpinUntil gives up after 2000 ms and returns false, which fails the assert instead of
        /// hanging the test.
        /// </summary>
        private static void WaitFor(System.Func<bool> done) => Assert.True(SpinWait.SpinUntil(done, 2000));

        /// <summary>
        /// The solver relaxes its constraints on the thread pool, unawaited; this gives the pass
        /// time to start and then waits for it to end, as frames of a running game would.
        /// </summary>
        private static void StepAndSettle(VerletSolver solver)
        {
            EngineLoop.Step(0.02f);
            Thread.Sleep(20);
            WaitFor(() => !solver.IsCalculatingConstraint);
        }

        [Fact]
        public void VerletStepMovesFreeDotsThenPullsLinksBackToTheirLength()
        {
            // A is pinned at the origin, as its final position shows. B hangs one unit below A and
            // is linked to it, and the loose dot has no link at all.
            var a = new Dot(Vector3.zero, true);
            var b = new Dot(new Vector3(0, -1));
            var loose = new Dot(new Vector3(5, -1));
            a.Connect(b);
            var solver = new VerletSolver();
            solver.SetDots(new[] { a, b, loose });

            solver.ApplyAccelerationToAllDots(new Vector3(0, -10));
            solver.Solve(0.1f);

            // The step moves every free dot by acceleration * dt^2 (the unlinked one shows it);
            // then three passes, each halving B's error twice, leave 0.1 / 64 of it.
            Assert.Equal(-1.1f, loose.position.y, 5);
            // lastPosition keeps B's position from before the step, which is the previous point
            // the next Verlet step reads.
            Assert.Equal(new Vector3(0, -1), b.lastPosition);
            WaitFor(() => Mathf.Abs(b.position.y + 1.0015625f) < 1e-5f);
            WaitFor(() => !solver.IsCalculatingConstraint);
            Assert.Equal(Vector3.zero, a.position);
            // Acceleration is cleared once the step has used it, so it has to be applied again
            // before each step.
            Assert.Equal(Vector3.zero, b.acceleration);
        }

        [Fact]
        public void CapeHangsFromItsPivotAndTrailsBehindTheMotion()
        {
            var go = new GameObject("Cape");
            // The object stays inactive until all four fields are set, so the cape finds them when
            // activation lays out its chain.
            go.SetActive(false);
            var pivot = new GameObject("Pivot").transform;
            pivot.position = new Vector3(3, 2);
            var line = go.AddComponent<LineRenderer>();
            var body = go.AddComponent<Rigidbody2D>();
            body.velocity = new Vector2(2, 5);
            var solver = new VerletSolver();
            go.AddComponent<Cape>().Set("pivot", pivot).Set("line", line).Set("solver", solver).Set("referenceBody", body);
            go.SetActive(true);

            // Activation lays out four points straight under the pivot. The last one, at (3,
            // 1.25), is 0.75 below the pivot's y of 2, which makes 0.25 per link.
            Assert.Equal(4, line.positionCount);
            Assert.Equal(new Vector3(3, 1.25f), line.GetPosition(3));

            // Twenty steps with the body moving at (2, 5) leave the first point on the pivot and
            // the chain's end left of the pivot's x of 3.
            for (var i = 0; i < 20; i++) StepAndSettle(solver);
            Assert.Equal(pivot.position, line.GetPosition(0));
            Assert.True(line.GetPosition(3).x < 3f);

            // A room load (the character placed at its entrance, here the world's centre) lays the
            // chain out straight under the pivot again.
            body.velocity = Vector2.zero;
            // A one-by-one map. The three slots around SlotIndex.one are blank, and SlotIndex.one
            // itself is a room whose address is registered to the test's room object.
            var map = ScriptableObject.CreateInstance<MapData>();
            map.SetSize(Vector2Int.one);
            foreach (var index in new[] { new SlotIndex(-1, 1), new SlotIndex(-1, -1), new SlotIndex(1, -1) })
                map[index] = new MapSlot(index);
            map[SlotIndex.one] = new MapSlot(SlotIndex.one) { SlotType = SlotType.Room, RoomIndex = SlotIndex.one, Address = "Rooms/Cape" };
            var room = new GameObject("Room");
            room.SetActive(false);
            var cell = new GameObject("Cell").AddComponent<MapReference>();
            cell.transform.SetParent(room.transform);
            room.AddComponent<Room>().FirstMap = cell;
            Addressables.RegisterAsset("Rooms/Cape", room);
            LevelManager.Initialize(map, new GameObject("Loader").AddComponent<RoomLoader>().Set("fadeAnimator", new GameObject("Fade").AddComponent<Animator>()), pivot);
            // The load moves the pivot to the origin. One step later the last dot is back under
            // it, at x 0 and more than 0.7 below.
            LevelManager.LoadRoomAsync(SlotIndex.one);
            Assert.Equal(Vector3.zero, pivot.position);
            StepAndSettle(solver);
            Assert.Equal(0f, solver.GetDotPosition(3).x, 3);
            Assert.True(solver.GetDotPosition(3).y < -0.7f);
        }

        [Fact]
        public void FlagPinsItsTopRowAndLetsTheRestHang()
        {
            var go = new GameObject("Flag");
            go.SetActive(false);
            // The object sits at (10, 5), yet the top vertices read y 0, so the mesh vertices are
            // in local space.
            go.transform.position = new Vector3(10, 5);
            var meshRenderer = go.AddComponent<MeshRenderer>();
            var meshFilter = go.AddComponent<MeshFilter>();
            var solver = new VerletSolver();
            go.AddComponent<ClothFlag>().Set("meshRenderer", meshRenderer).Set("meshFilter", meshFilter)
                .Set("meshGenerator", new MeshGenerator()).Set("solver", solver);
            go.SetActive(true);

            for (var i = 0; i < 10; i++) StepAndSettle(solver);

            var vertices = meshFilter.sharedMesh.vertices;
            // Twelve vertices. After ten steps vertices 0 and 2 stay at y 0, vertex 0 at x -1/6,
            // and every vertex from index 3 on hangs below.
            Assert.Equal(12, vertices.Length);
            Assert.Equal(-1 / 6f, vertices[0].x, 4);
            Assert.Equal(0f, vertices[0].y, 4);
            Assert.Equal(0f, vertices[2].y, 4);
            Assert.True(vertices.Skip(3).All(v => v.y < 0));
            // The texture tiling is read from the renderer's property block under _MainTex_ST.
            var tiling = meshRenderer.PropertyBlock.GetVector(Shader.PropertyToID("_MainTex_ST"));
            Assert.Equal(1.5f, tiling.x, 4);
            Assert.Equal(-4 / 3f, tiling.y, 4);
        }
    }
}
