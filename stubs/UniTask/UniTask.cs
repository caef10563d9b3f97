// Stand-in for Cysharp's UniTask API, written for this project: a small working replacement over
// System.Threading.Tasks. UniTask and UniTask<T> wrap a Task and can be returned from async methods
// and awaited; a task that is already finished continues at once on the caller's thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Cysharp.Threading.Tasks
{
    public enum DelayType { DeltaTime, UnscaledDeltaTime, Realtime }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        private readonly Task task;

        public UniTask(Task task) { this.task = task; }

        public Task AsTask() => task ?? Task.CompletedTask;
        /// <summary>
        /// Awaiting goes through the wrapped Task, so the same UniTask can be awaited any number of
        /// times; in UniTask an instance may be awaited only once.
        /// </summary>
        public TaskAwaiter GetAwaiter() => AsTask().GetAwaiter();

        public static UniTask CompletedTask => new UniTask(Task.CompletedTask);

        public static UniTask Create(Func<UniTask> factory) => factory();

        /// <summary>
        /// The delay type is ignored and the wait is wall-clock time through Task.Delay; in
        /// UniTask, DeltaTime counts scaled frame time on the player loop.
        /// </summary>
        public static UniTask Delay(TimeSpan delayTimeSpan, DelayType delayType = DelayType.DeltaTime)
            => new UniTask(Task.Delay(delayTimeSpan));

        public static UniTask RunOnThreadPool(Action action) => new UniTask(Task.Run(action));

        /// <summary>Checks the condition now, then about once a millisecond until it holds.</summary>
        public static UniTask WaitUntil(Func<bool> predicate)
        {
            if (predicate()) return CompletedTask;
            return new UniTask(Task.Run(async () =>
            {
                while (!predicate()) await Task.Delay(1);
            }));
        }

        public static UniTask<T[]> WhenAll<T>(IEnumerable<UniTask<T>> tasks)
            => new UniTask<T[]>(Task.WhenAll(tasks.Select(t => t.AsTask())));
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder<>))]
    public readonly struct UniTask<T>
    {
        private readonly Task<T> task;

        public UniTask(Task<T> task) { this.task = task; }

        public Task<T> AsTask() => task ?? Task.FromResult(default(T));
        public TaskAwaiter<T> GetAwaiter() => AsTask().GetAwaiter();

        public static implicit operator UniTask(UniTask<T> task) => new UniTask(task.AsTask());
    }

    public static class AddressablesAsyncExtensions
    {
        public static UniTask<T> ToUniTask<T>(this AsyncOperationHandle<T> handle) => new UniTask<T>(handle.Task);
    }

    public struct AsyncUniTaskMethodBuilder
    {
        private AsyncTaskMethodBuilder builder;

        public static AsyncUniTaskMethodBuilder Create() => new AsyncUniTaskMethodBuilder { builder = AsyncTaskMethodBuilder.Create() };
        public UniTask Task => new UniTask(builder.Task);
        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => builder.Start(ref stateMachine);
        public void SetStateMachine(IAsyncStateMachine stateMachine) => builder.SetStateMachine(stateMachine);
        public void SetResult() => builder.SetResult();
        public void SetException(Exception exception) => builder.SetException(exception);
        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine => builder.AwaitOnCompleted(ref awaiter, ref stateMachine);
        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine => builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
    }

    public struct AsyncUniTaskMethodBuilder<T>
    {
        private AsyncTaskMethodBuilder<T> builder;

        public static AsyncUniTaskMethodBuilder<T> Create() => new AsyncUniTaskMethodBuilder<T> { builder = AsyncTaskMethodBuilder<T>.Create() };
        public UniTask<T> Task => new UniTask<T>(builder.Task);
        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => builder.Start(ref stateMachine);
        public void SetStateMachine(IAsyncStateMachine stateMachine) => builder.SetStateMachine(stateMachine);
        public void SetResult(T result) => builder.SetResult(result);
        public void SetException(Exception exception) => builder.SetException(exception);
        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine => builder.AwaitOnCompleted(ref awaiter, ref stateMachine);
        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine => builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
    }
}
