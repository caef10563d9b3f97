// Stand-in for Unity's UnityEngine API, written for this project: an operation that completes later.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {

        public bool isDone { get; private set; }
        public float progress => isDone ? 1f : 0f;
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }

        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            isDone = true;
            completed?.Invoke(this);
        }
    }
}
