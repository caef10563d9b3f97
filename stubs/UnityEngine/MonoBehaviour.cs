// Stand-in for Unity's UnityEngine API, written for this project: scripts, coroutines and invokes,
// run by the engine loop.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Starts at false in this stub, unlike Unity, where useGUILayout starts at true.
        /// </summary>
        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
        /// <summary>
        /// A name with no matching method makes GetMethod return null, so this throws
        /// NullReferenceException, where Unity logs an error that the coroutine could not be
        /// started.
        /// </summary>
        public Coroutine StartCoroutine(string methodName)
            => StartCoroutine((IEnumerator)GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Invoke(this, null));
        public void StopCoroutine(Coroutine routine) => EngineLoop.StopCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => EngineLoop.StopCoroutine(this, routine);
        public void StopAllCoroutines() => EngineLoop.StopAllCoroutines(this);

        public void Invoke(string methodName, float time) => EngineLoop.ScheduleInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineLoop.ScheduleInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => EngineLoop.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => EngineLoop.CancelInvoke(this, methodName);
        public bool IsInvoking(string methodName) => EngineLoop.IsInvoking(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal object waitingOn;
        internal double resumeAt;
        internal int resumeFrame;
        internal bool finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float waitUntil;
        public WaitForSecondsRealtime(float time) { waitUntil = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < waitUntil;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly System.Func<bool> predicate;
        public WaitUntil(System.Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly System.Func<bool> predicate;
        public WaitWhile(System.Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }
}
