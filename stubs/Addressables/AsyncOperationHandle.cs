// Stand-in for Unity's Addressables / ResourceManagement API, written for this project: operation
// handles. Every operation completes at once; the handle gives its result, status and error, and
// WaitForCompletion, Completed and awaiting all work on it.
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None, Succeeded, Failed }

    /// <summary>One finished operation, shared by the handles that point at it.</summary>
    internal sealed class Operation
    {
        public object Result;
        public Exception Error;
        public Action OnRelease;
        public bool Released;

        public AsyncOperationStatus Status => Error == null ? AsyncOperationStatus.Succeeded : AsyncOperationStatus.Failed;
    }

    public struct AsyncOperationHandle
    {
        internal readonly Operation operation;

        internal AsyncOperationHandle(Operation operation) { this.operation = operation; }
    }

    public struct AsyncOperationHandle<TObject>
    {
        internal readonly Operation operation;

        internal AsyncOperationHandle(Operation operation) { this.operation = operation; }

        public TObject Result => operation?.Result is TObject result ? result : default;
        public AsyncOperationStatus Status => operation?.Status ?? AsyncOperationStatus.None;
        public Exception OperationException => operation?.Error;
        public TObject WaitForCompletion() => Result;
        public Task<TObject> Task => System.Threading.Tasks.Task.FromResult(Result);

        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add => value?.Invoke(this);
            remove { }
        }

        public TaskAwaiter<TObject> GetAwaiter() => Task.GetAwaiter();

        public static implicit operator AsyncOperationHandle(AsyncOperationHandle<TObject> handle) => new AsyncOperationHandle(handle.operation);
    }
}
