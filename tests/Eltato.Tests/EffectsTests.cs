/*
 * Checks the visual effect components and the object pool they return to, stepping the engine loop
 * at 0.02 s per frame. Prefabs stay inactive so scene searches count only spawned copies; pooled
 * copies are spawned active and go back inactive. Several tests trace timing, checking spawn
 * intervals, fades, lifetimes and animation lengths just before and just after each one ends.
 */
using System.Collections.Generic;
using System.Linq;
using Eltato.Effects;
using Eltato.Effects.Simulation;
using Eltato.ObjectPooling;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace Eltato.Tests
{
    public class EffectsTests : EngineTest
    {
        /// <summary>
        /// Uses the type name as the object name unless a name is given.
        /// </summary>
        private static T Make<T>(string name = null) where T : Component => new GameObject(name ?? typeof(T).Name).AddComponent<T>();

        /// <summary>
        /// An inactive object, so its scripts wake only once their fields are set, as in a scene.
        /// </summary>
        private static GameObject Inactive(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        [Fact]
        public void PoolHandsTheReturnedInstanceOutAgainAtTheNewPosition()
        {
            var prefab = Inactive("Prefab").transform;

            // The spawned copy is active even though its prefab is not.
            var first = prefab.SpawnPooledObject(new Vector3(1, 0, 0));
            Assert.True(first.gameObject.activeSelf);
            ObjectPool.ReturnToPool(first);
            Assert.False(first.gameObject.activeSelf);

            // The returned instance is handed out again, moved to the new position and
            // reactivated.
            var second = ObjectPool.SpawnPooledObject(prefab, new Vector3(5, 2, 0), Quaternion.identity);
            Assert.Same(first, second);
            Assert.True(second.gameObject.activeSelf);
            Assert.Equal(new Vector3(5, 2, 0), second.position);
            // While that instance is out, another spawn makes a new copy.
            Assert.NotSame(second, prefab.SpawnPooledObject(Vector3.zero));
        }

        [Fact]
        public void TrailSpawnsCopiesEveryFrequencyAndEachFadesBackToThePool()
        {
            var prefab = Inactive("Copy").AddComponent<SpriteRenderer>();
            prefab.gameObject.AddComponent<HideEffect>().Set("spriteRenderer", prefab);
            var source = Make<SpriteRenderer>("Body");
            source.flipX = true;
            var trail = source.gameObject.AddComponent<TrailGenerator>()
                .Set("spriteRenderer", source).Set("prefab", prefab.GetComponent<HideEffect>());
            // Sets a copy every 0.05 s, each copy fading over 0.5 s.
            trail.Init(new TrailData(0.05f, 0.5f));

            var counts = new List<int>();
            // The 0.05 s mark is crossed only on every third 0.02 s step, so copies appear at
            // steps 3, 6 and 9.
            for (var step = 1; step <= 9; step++)
            {
                EngineLoop.Step(0.02f);
                counts.Add(Object.FindObjectsOfType<HideEffect>().Length);
            }
            Assert.Equal(new[] { 0, 0, 1, 1, 1, 2, 2, 2, 3 }, counts);
            var firstCopy = Object.FindObjectsOfType<SpriteRenderer>().First(r => r.name == "Copy(Clone)");
            // Copies take over the source sprite's flipX.
            Assert.True(firstCopy.flipX);

            // The first copy, made at step 3, fades for 0.5 s (25 steps) and goes back to the pool;
            // the next spawn takes it again rather than making a new one.
            trail.enabled = false;
            EngineLoop.Run(0.5f);
            Assert.False(firstCopy.gameObject.activeSelf);
            trail.enabled = true;
            // Once re-enabled, the next copy comes after three steps and is the first copy taken
            // from the pool again. Only one copy is active, there are still three in all counting
            // inactive ones, and its alpha is back near full because its fade restarted.
            EngineLoop.Run(0.06f);
            var reused = Object.FindObjectsOfType<SpriteRenderer>().Single(r => r.name == "Copy(Clone)");
            Assert.Equal(3, Object.FindObjectsOfType<HideEffect>(true).Count(h => h.name == "Copy(Clone)"));
            Assert.True(reused.color.a > 0.9f);
        }

        [Fact]
        public void ColorPulsesTowardTheSetupColorAndRestoresOnDisable()
        {
            var sprite = Inactive("Pulse").AddComponent<SpriteRenderer>();
            var pulse = sprite.gameObject.AddComponent<ColorLerp>().Set("spriteRenderer", sprite);
            sprite.gameObject.SetActive(true);
            // The colour pulses toward red over 0.2 s and back over the next 0.2 s. Green, which
            // red lacks, reads 0.5 at 0.1 s, 0 at 0.2 s and 1 at 0.4 s.
            pulse.Setup(Color.red, 0.2f);

            EngineLoop.Run(0.1f);
            Assert.Equal(0.5f, sprite.color.g, 3);
            EngineLoop.Run(0.1f);
            Assert.Equal(0f, sprite.color.g, 3);
            EngineLoop.Run(0.2f);
            Assert.Equal(1f, sprite.color.g, 3);

            EngineLoop.Run(0.1f);
            // Disabling the pulse mid-way restores plain white at once.
            pulse.enabled = false;
            Assert.Equal(Color.white, sprite.color);
        }

        [Fact]
        public void DotLinesSpanTheirTwoPoints()
        {
            var a = Make<Transform>("A");
            var b = Make<Transform>("B");
            a.position = new Vector3(4, 3);
            var go = new GameObject("Line");
            go.SetActive(false);
            var sprite = go.AddComponent<SpriteRenderer>();
            var box = go.AddComponent<BoxCollider2D>();
            go.AddComponent<HorizontalDotLine>().Set("pointA", a).Set("pointB", b)
                .Set("spriteRenderer", sprite).Set("boxCol", box).Set("sizeY", 0.5f);

            go.SetActive(true);
            // With A at (4,3) and B at the origin, the line sits at the midpoint (2,1.5), turned
            // atan2(3,4) ≈ 36.87°. Its box measures the length 5 by sizeY 0.5.
            Assert.Equal(new Vector3(2, 1.5f), go.transform.position);
            Assert.Equal(36.87f, go.transform.eulerAngles.z, 2);
            Assert.Equal(new Vector2(5, 0.5f), box.size);
            Assert.True(sprite.enabled && box.enabled);
            // Deactivating the line hides both the sprite and the collider.
            go.SetActive(false);
            Assert.False(sprite.enabled || box.enabled);

            var vertical = new GameObject("Vertical");
            vertical.SetActive(false);
            var vSprite = vertical.AddComponent<SpriteRenderer>();
            vertical.AddComponent<VerticalDotLine>().Set("pointA", a).Set("pointB", b)
                .Set("spriteRenderer", vSprite).Set("boxCol", vertical.AddComponent<BoxCollider2D>());
            // For the vertical line, A at (0,5) sits straight above B, giving a 180° turn and a
            // sprite 1 wide and 5 tall.
            a.position = new Vector3(0, 5);
            vertical.SetActive(true);
            Assert.Equal(180f, vertical.transform.eulerAngles.z, 2);
            Assert.Equal(new Vector2(1, 5), vSprite.size);
        }

        [Fact]
        public void LifetimeEndRaisesTheEventWhichCanReturnToThePool()
        {
            var prefab = Inactive("Spike").AddComponent<LifetimeEvent>();
            var instance = prefab.SpawnPooledObject(Vector3.zero);
            var onEnd = new UnityEvent();
            onEnd.AddListener(instance.OnReturnToPool);
            instance.Set("onLifeTimeEnd", onEnd);

            // With a lifetime of 0.1 s the spike is still active at 0.08 s and ended by 0.12 s.
            // The event's listener then returns it to the pool, so the next spawn gives back the
            // same instance.
            instance.SetLifeTime(0.1f);
            EngineLoop.Run(0.08f);
            Assert.True(instance.gameObject.activeSelf);
            EngineLoop.Run(0.04f);
            Assert.False(instance.gameObject.activeSelf);
            Assert.Same(instance, prefab.SpawnPooledObject(Vector3.one));
        }

        [Fact]
        public void WaveReturnsToThePoolOnceItsCheckPointIsInAWallOnItsStopLayers()
        {
            var prefab = Inactive("Wave").AddComponent<Rigidbody2D>();
            var check = new GameObject("Check").transform;
            check.SetParent(prefab.transform);
            check.localPosition = new Vector3(1, 0, 0);
            prefab.gameObject.AddComponent<WaveSpawner>().Set("rigidbod", prefab).Set("colliderCheck", check)
                .Set("stopWhenCollides", (LayerMask)(1 << 8));
            var wave = prefab.SpawnPooledObject(Vector3.zero);
            wave.GetComponent<WaveSpawner>().Active(10f, 0f, null);
            // The wall spans x 0.7 to 1.7, so the check point at local x 1 already lies inside it.
            // On layer 9 this overlap does not stop the wave.
            var wall = new GameObject("Wall") { layer = 9 };
            wall.AddComponent<BoxCollider2D>().size = new Vector2(1, 4);
            wall.transform.position = new Vector3(1.2f, 0, 0);

            EngineLoop.Step(0.02f);
            Assert.True(wave.gameObject.activeSelf);
            // Moved onto layer 8, the same overlap returns the wave to the pool on the next step.
            wall.layer = 8;
            EngineLoop.Step(0.02f);
            Assert.False(wave.gameObject.activeSelf);
            Assert.Same(wave, prefab.SpawnPooledObject(Vector3.one));
        }

        [Fact]
        public void OneShotAnimationReturnsToThePoolAfterItsStateLength()
        {
            var animator = Inactive("Vfx").AddComponent<Animator>();
            // Both states last 0.5 s, so the timing holds whichever one is picked at random.
            animator.SetStateLength("Burst", 0.5f);
            animator.SetStateLength("Puff", 0.5f);
            animator.gameObject.AddComponent<RandomAnimationVFX>().Set("animator", animator)
                .Set("randomAnimationNames", new List<string> { "Burst", "Puff" });

            var vfx = animator.SpawnPooledObject(Vector3.zero);
            Assert.Contains(vfx.GetComponent<Animator>().CurrentState, new[] { "Burst", "Puff" });
            // The effect is still active at 0.46 s and back in the pool by 0.52 s.
            EngineLoop.Run(0.46f);
            Assert.True(vfx.gameObject.activeSelf);
            EngineLoop.Run(0.06f);
            Assert.False(vfx.gameObject.activeSelf);
        }

        [Fact]
        public void ParticlesRestartWithTheNewDurationExtrasIncluded()
        {
            var main = Make<ParticleSystem>();
            var extra = Make<ParticleSystem>("Extra");
            var vfx = main.gameObject.AddComponent<MultipleParticlesVFX>().Set("particles", main)
                .Set("extraParticles", new List<ParticleSystem> { extra });
            var gradient = new Gradient();

            // The gradient object itself becomes the start colour. The duration is applied to the
            // extra systems too, and all of them play.
            vfx.SetColor(gradient);
            vfx.SetupParticles(2.5f);

            Assert.Same(gradient, main.main.startColor.gradient);
            Assert.Equal(2.5f, main.main.duration);
            Assert.Equal(2.5f, extra.main.duration);
            Assert.True(main.isPlaying && extra.isPlaying);
        }

        /// <summary>
        /// Velocity (0,-3) points straight down, giving -90°, and (1,1) gives 45°. DeltaAngle maps
        /// a stored 270° to -90°.
        /// </summary>
        [Theory]
        [InlineData(0f, -3f, -90f)]
        [InlineData(1f, 1f, 45f)]
        public void ObjectTurnsAlongItsVelocity(float x, float y, float angle)
        {
            var body = Make<Rigidbody2D>();
            body.velocity = new Vector2(x, y);
            body.gameObject.AddComponent<RotateTorwardsVelocityDirection>().Set("rigidbody2d", body);

            EngineLoop.Step(0.02f);
            Assert.Equal(angle, Mathf.DeltaAngle(0, body.transform.eulerAngles.z), 2);
        }

        [Fact]
        public void ChildStaysUprightUnderARotatedParent()
        {
            var parent = Make<Transform>("Parent");
            // After one step the child's world rotation is back at identity, even though the
            // parent is turned 70°.
            parent.rotation = Quaternion.Euler(0, 0, 70);
            var child = Make<QuaternionIdentity>();
            child.transform.SetParent(parent, false);

            EngineLoop.Step(0.02f);
            Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, child.transform.rotation), 2);
        }

        [Fact]
        public void OrbitStartsAtItsAngleAroundThePivotAndTurnsOncePerDuration()
        {
            var pivot = Make<Transform>("Pivot");
            pivot.position = new Vector3(1, 1);
            var orbit = Make<RotateAroundPivot>();
            orbit.transform.position = new Vector3(2.5f, 1);
            // Pivot (1,1) with the object at (2.5,1) gives radius 1.5 at angle 0. One turn takes 2
            // s, so 0.5 s is a quarter turn, ending at (1,2.5).
            orbit.SetPivot(pivot, 1.5f, 2f);

            EngineLoop.Run(0.5f);
            Assert.Equal(1f, orbit.transform.position.x, 3);
            Assert.Equal(2.5f, orbit.transform.position.y, 3);

            // The pivot is read each frame. Moved to the origin, the next quarter turn (half a
            // turn in all) ends at (-1.5,0) around it.
            pivot.position = Vector3.zero;
            EngineLoop.Run(0.5f);
            Assert.Equal(-1.5f, orbit.transform.position.x, 3);
            Assert.Equal(0f, orbit.transform.position.y, 3);
        }

        [Fact]
        public void FlagMeshIsAGridHangingFromItsTopEdge()
        {
            var generator = new MeshGenerator();
            var mesh = generator.UpdateMesh();

            // 12 vertices and 36 indices make 3 vertices per row over 4 rows, 6 quads of 2
            // triangles each.
            Assert.Equal(12, mesh.vertices.Length);
            Assert.Equal(36, mesh.triangles.Length);
            // The grid runs from x -1/6 to 1/6 and from y 0 down to -1.5, so vertex 0 is the
            // top-left and vertex 11 the bottom-right.
            Assert.Equal(new Vector3(-1 / 6f, 0), generator.Vertices[0]);
            Assert.Equal(1 / 6f, generator.Vertices[11].x, 4);
            Assert.Equal(-1.5f, generator.Vertices[11].y, 4);
            // The first quad joins vertices 0 and 1 of the top row with vertices 3 and 4 below
            // them.
            Assert.Equal(new[] { 0, 4, 3, 4, 0, 1 }, mesh.triangles.Take(6));
        }
    }
}
