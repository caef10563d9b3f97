// Stand-in for the Unity engine's player loop, written for this project: what the host calls. It runs
// the [RuntimeInitializeOnLoadMethod] methods, steps frames (Awake/OnEnable/Start, FixedUpdate, Update,
// coroutines, animators, LateUpdate, OnDisable/OnDestroy), delivers contacts between colliders as the physics
// engine would, and raises focus and quit. Tests and the example drive the game only through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static readonly List<GameObject> gameObjects = new List<GameObject>();
        private static readonly HashSet<Object> awoken = new HashSet<Object>();
        private static readonly HashSet<Component> started = new HashSet<Component>();
        private static readonly HashSet<Component> enabledCalled = new HashSet<Component>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(Object target, float at)> destroyQueue = new List<(Object, float)>();
        private static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        private static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        private static readonly FrameSynchronizationContext context = new FrameSynchronizationContext();
        private static double time, unscaledTime, fixedTime;

        private class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public float repeat;
        }

        /// <summary>Runs the static methods marked [RuntimeInitializeOnLoadMethod], in Unity's load-type order.</summary>
        public static void RunInitializeOnLoadMethods(Assembly assembly)
        {
            SynchronizationContext.SetSynchronizationContext(context);
            var order = new[]
            {
                RuntimeInitializeLoadType.SubsystemRegistration, RuntimeInitializeLoadType.AfterAssembliesLoaded,
                RuntimeInitializeLoadType.BeforeSplashScreen, RuntimeInitializeLoadType.BeforeSceneLoad,
                RuntimeInitializeLoadType.AfterSceneLoad,
            };
            var methods = assembly.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Select(m => (method: m, attribute: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()))
                .Where(p => p.attribute != null)
                .OrderBy(p => Array.IndexOf(order, p.attribute.loadType));
            // Every load type runs here in one call, with no scene loaded in between; Unity runs
            // BeforeSceneLoad methods before the first scene loads and AfterSceneLoad methods
            // after it.
            foreach (var (method, _) in methods) method.Invoke(null, null);
            context.Run();
        }

        /// <summary>Steps one frame of the given length in seconds.</summary>
        public static void Step(float deltaTime)
        {
            SynchronizationContext.SetSynchronizationContext(context);
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            unscaledTime += deltaTime;
            time += deltaTime * Time.timeScale;
            Time.unscaledTime = (float)unscaledTime;
            // Set from the summed frame lengths rather than the wall clock Unity reads, so it
            // advances only as frames are stepped.
            Time.realtimeSinceStartup = (float)unscaledTime;
            Time.time = (float)time;
            Time.timeSinceLevelLoad += Time.deltaTime;

            ProcessDestroyQueue();
            SceneManager.ProcessPendingLoads();
            RunStarts();

            // Fixed steps catch up on all elapsed time with no cap, while Unity limits a frame's
            // catch-up by Time.maximumDeltaTime; for example, a 0.1 s frame with fixedDeltaTime
            // 0.02 runs FixedUpdate five times.
            while (Time.fixedDeltaTime > 0f && fixedTime + Time.fixedDeltaTime <= time + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.fixedTime = (float)fixedTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Time.inFixedTimeStep = true;
                Call("FixedUpdate");
                ResumeCoroutines(c => c.waitingOn is WaitForFixedUpdate);
                Time.inFixedTimeStep = false;
                Time.deltaTime = deltaTime * Time.timeScale;
            }

            Call("Update");
            RunInvokes();
            context.Run();
            // What waits for a later frame resumes at the earliest in the next one.
            ResumeCoroutines(c => c.resumeFrame < Time.frameCount && c.waitingOn switch
            {
                WaitForFixedUpdate _ => false,
                WaitForEndOfFrame _ => false,
                WaitForSeconds _ => time >= c.resumeAt - 1e-6,
                Coroutine other => other.finished,
                AsyncOperation operation => operation.isDone,
                _ => true,
            });
            foreach (Animator animator in Live<Animator>()) animator.Update(Time.deltaTime);
            Call("LateUpdate");
            ResumeCoroutines(c => c.waitingOn is WaitForEndOfFrame);
            ProcessDestroyQueue();
        }

        /// <summary>Steps frames of the given length until the given time in seconds has passed.</summary>
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float t = 0f; t < seconds - 1e-6f; t += deltaTime) Step(deltaTime);
        }

        /// <summary>Forgets every object, coroutine and scene and sets the clock back to zero.</summary>
        public static void Reset()
        {
            // As leaving play mode: every object is destroyed with its OnDisable and OnDestroy.
            foreach (GameObject go in gameObjects.ToArray())
            {
                if (go.transform.parent == null) DestroyNow(go);
            }
            foreach (GameObject go in gameObjects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            gameObjects.Clear();
            awoken.Clear();
            started.Clear();
            enabledCalled.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            touching.Clear();
            ignored.Clear();
            time = unscaledTime = fixedTime = 0;
            Time.time = Time.unscaledTime = Time.fixedTime = Time.realtimeSinceStartup = Time.timeSinceLevelLoad = 0f;
            Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            SceneManager.Reset();
        }

        /// <summary>The window gained or lost focus: OnApplicationFocus on every active script, then Application.focusChanged.</summary>
        public static void SetFocus(bool focus)
        {
            foreach (MonoBehaviour m in LiveScripts()) Invoke(m, "OnApplicationFocus", focus);
            Application.RaiseFocusChanged(focus);
        }

        /// <summary>Delivers the start or end of a trigger contact to the scripts of both colliders' objects.</summary>
        public static void DeliverTrigger(Collider2D a, Collider2D b, bool enter = true)
        {
            // Contacts come only from these calls and no physics runs here; no OnTriggerStay2D or
            // OnCollisionStay2D is ever sent, unlike Unity, which sends Stay messages on each
            // physics step while colliders overlap.
            if (!Contact(a, b, enter)) return;
            string message = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
            Send(a, message, b);
            Send(b, message, a);
        }

        /// <summary>Delivers the start or end of a collision to the scripts of both colliders' objects.</summary>
        public static void DeliverCollision(Collider2D a, Collider2D b, bool enter = true)
        {
            if (!Contact(a, b, enter)) return;
            string message = enter ? "OnCollisionEnter2D" : "OnCollisionExit2D";
            Send(a, message, new Collision2D(b, a));
            Send(b, message, new Collision2D(a, b));
        }

        /// <summary>
        /// A contact starts only between two active colliders whose collision is not ignored; they
        /// touch from its start to its end.
        /// </summary>
        private static bool Contact(Collider2D a, Collider2D b, bool enter)
        {
            if (!enter)
            {
                touching.Remove((a, b));
                touching.Remove((b, a));
                return true;
            }
            if (!a.isActiveAndEnabled || !b.isActiveAndEnabled || Ignored(a, b)) return false;
            touching.Add((a, b));
            return true;
        }

        internal static bool Touching(Collider2D a, Collider2D b) => touching.Contains((a, b)) || touching.Contains((b, a));

        internal static void Ignore(Collider2D a, Collider2D b, bool ignore)
        {
            ignored.Remove((b, a));
            if (ignore) ignored.Add((a, b));
            else ignored.Remove((a, b));
        }

        internal static bool Ignored(Collider2D a, Collider2D b) => ignored.Contains((a, b)) || ignored.Contains((b, a));

        /// <summary>The message goes to the collider's object and, as in Unity, to its rigidbody's object.</summary>
        private static void Send(Collider2D collider, string message, object argument)
        {
            Send(collider.gameObject, message, argument);
            Rigidbody2D body = collider.attachedRigidbody;
            if (body != null && body.gameObject != collider.gameObject) Send(body.gameObject, message, argument);
        }

        private static void Send(GameObject target, string message, object argument)
        {
            if (target == null || !target.activeInHierarchy) return;
            foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>()) Invoke(script, message, argument);
        }

        internal static IEnumerable<GameObject> AllGameObjects() => gameObjects.Where(go => !go.destroyed).ToArray();

        internal static void Register(GameObject go) => gameObjects.Add(go);

        internal static void ComponentAdded(Component component)
        {
            if (component.gameObject.activeInHierarchy) Wake(component);
        }

        internal static HashSet<GameObject> ActiveStates(GameObject root)
            => new HashSet<GameObject>(Subtree(root).Where(go => go.activeInHierarchy));

        internal static void ApplyActiveChange(GameObject root, HashSet<GameObject> before)
        {
            foreach (GameObject go in Subtree(root))
            {
                bool was = before.Contains(go), now = go.activeInHierarchy;
                if (was == now) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (now) Wake(c);
                    else Sleep(c);
                }
                if (!now) coroutines.RemoveAll(co => co.owner.gameObject == go);
            }
        }

        internal static void Activate(GameObject root)
        {
            foreach (GameObject go in Subtree(root))
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray()) Wake(c);
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (behaviour.gameObject == null || !behaviour.gameObject.activeInHierarchy) return;
            if (behaviour.enabled) Wake(behaviour);
            else Sleep(behaviour);
        }

        private static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (awoken.Add(c)) Invoke(c, "Awake");
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if ((c is Behaviour b ? b.enabled : true) && enabledCalled.Add(c)) Invoke(c, "OnEnable");
        }

        private static void Sleep(Component c)
        {
            if (enabledCalled.Remove(c)) Invoke(c, "OnDisable");
        }

        private static IEnumerable<GameObject> Subtree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform)
            {
                foreach (GameObject go in Subtree(child.gameObject)) yield return go;
            }
        }

        internal static void QueueDestroy(Object target, float delay) => destroyQueue.Add((target, Time.time + delay));

        private static void ProcessDestroyQueue()
        {
            var due = destroyQueue.Where(d => d.at <= Time.time + 1e-6f).ToList();
            destroyQueue.RemoveAll(d => d.at <= Time.time + 1e-6f);
            foreach (var (target, _) in due) DestroyNow(target);
        }

        internal static void DestroyNow(Object target)
        {
            if (target is null || target.destroyed) return;
            if (target is GameObject go)
            {
                var all = Subtree(go).ToList();
                foreach (GameObject g in all) foreach (Component c in g.components.ToArray()) Sleep(c);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components.ToArray()) Remove(c);
                    g.destroyed = true;
                    gameObjects.Remove(g);
                }
                coroutines.RemoveAll(co => all.Contains(co.owner.gameObject));
                if (go.transform.parent != null) go.transform.SetParent(null, true);
            }
            else if (target is Component component)
            {
                Sleep(component);
                Remove(component);
                component.gameObject?.components.Remove(component);
            }
            else
            {
                Invoke(target, "OnDisable");
                Invoke(target, "OnDestroy");
                target.destroyed = true;
            }
        }

        private static void Remove(Component c)
        {
            if (awoken.Remove(c)) Invoke(c, "OnDestroy");
            started.Remove(c);
            c.destroyed = true;
            coroutines.RemoveAll(co => co.owner == c);
            invokes.RemoveAll(i => i.owner == c);
        }

        private static IEnumerable<MonoBehaviour> LiveScripts() => Live<MonoBehaviour>();

        /// <summary>The enabled behaviours of the given kind on active objects.</summary>
        private static IEnumerable<T> Live<T>() where T : Behaviour
            => gameObjects.ToArray().Where(go => !go.destroyed && go.activeInHierarchy)
                .SelectMany(go => go.components.ToArray()).OfType<T>()
                .Where(m => !m.destroyed && m.enabled);

        private static void RunStarts()
        {
            foreach (MonoBehaviour m in LiveScripts())
            {
                if (!started.Add(m)) continue;
                if (Invoke(m, "Start") is IEnumerator routine) StartCoroutine(m, routine);
            }
        }

        private static void Call(string method, params object[] args)
        {
            foreach (MonoBehaviour m in LiveScripts())
            {
                if (m.destroyed || !m.enabled || !m.gameObject.activeInHierarchy || !started.Contains(m)) continue;
                Invoke(m, method, args);
            }
        }

        internal static object Invoke(Object target, string method, params object[] args)
        {
            Type type = target.GetType();
            if (!methodCache.TryGetValue((type, method + args.Length), out MethodInfo info))
            {
                for (Type t = type; t != null && info == null; t = t.BaseType)
                {
                    info = t.GetMethods(Methods | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                }
                methodCache[(type, method + args.Length)] = info;
            }
            if (info == null) return null;
            try
            {
                return info.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine routine)
        {
            if (routine == null) return;
            routine.finished = true;
            coroutines.Remove(routine);
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && c.routine == routine).ToList()) StopCoroutine(owner, c);
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner).ToList()) StopCoroutine(owner, c);
        }

        private static void ResumeCoroutines(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.finished || !coroutines.Contains(c)) continue;
                if (ready(c)) Advance(c);
            }
        }

        private static void Advance(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    moved = false;
                    c.stack.Clear();
                    break;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitingOn = current;
                c.resumeFrame = Time.frameCount;
                if (current is WaitForSeconds wait) c.resumeAt = time + wait.seconds;
                return;
            }
            c.finished = true;
            coroutines.Remove(c);
        }

        internal static void ScheduleInvoke(MonoBehaviour owner, string method, float delay, float repeat)
            => invokes.Add(new PendingInvoke { owner = owner, method = method, at = time + delay, repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour owner, string method)
            => invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));

        internal static bool IsInvoking(MonoBehaviour owner, string method) => invokes.Any(i => i.owner == owner && i.method == method);

        private static void RunInvokes()
        {
            foreach (PendingInvoke pending in invokes.ToList())
            {
                if (pending.at > time + 1e-6 || !invokes.Contains(pending)) continue;
                if (pending.repeat > 0f) pending.at += pending.repeat;
                else invokes.Remove(pending);
                if (pending.owner.gameObject.activeInHierarchy) Invoke(pending.owner, pending.method);
            }
        }

        /// <summary>Runs the continuations that async code posts, on the frame's thread, as Unity's own context does.</summary>
        private sealed class FrameSynchronizationContext : SynchronizationContext
        {
            private readonly Queue<(SendOrPostCallback, object)> queue = new Queue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state)
            {
                lock (queue) queue.Enqueue((d, state));
            }

            /// <summary>
            /// Runs the callback at once on the calling thread; Unity's context, when Send comes
            /// from another thread, queues it for the main thread and waits.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state) => d(state);

            public void Run()
            {
                while (true)
                {
                    (SendOrPostCallback callback, object state) item;
                    lock (queue)
                    {
                        if (queue.Count == 0) return;
                        item = queue.Dequeue();
                    }
                    item.callback(item.state);
                }
            }
        }
    }
}
