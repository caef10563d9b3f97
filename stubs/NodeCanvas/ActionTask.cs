// Stand-in for ParadoxNotion's NodeCanvas API, written for this project: an action as a graph runs it.
// Execute starts it (OnInit once, then OnExecute) and, while it runs, calls OnUpdate on each later
// call; EndAction ends it with success or failure and calls OnStop; Stop interrupts it.
// elapsedTime counts engine time since it started.
using UnityEngine;

namespace NodeCanvas.Framework
{
    public abstract class ActionTask : Task
    {
        private float startTime;

        public Status status { get; private set; } = Status.Resting;
        public bool isRunning => status == Status.Running;
        public float elapsedTime => isRunning ? Time.time - startTime : 0f;

        public Status Execute(Component agent, Blackboard blackboard)
        {
            if (isRunning)
            {
                OnUpdate();
                return status;
            }

            BindAgent(agent, blackboard);
            startTime = Time.time;
            status = Status.Running;
            OnExecute();
            return status;
        }

        public void EndAction(bool success)
        {
            if (!isRunning) return;
            status = success ? Status.Success : Status.Failure;
            OnStop();
        }

        public void Stop()
        {
            if (!isRunning) return;
            status = Status.Resting;
            OnStop();
        }

        protected virtual void OnExecute() { }
        protected virtual void OnUpdate() { }
        protected virtual void OnStop() { }
    }

    /// <summary>
    /// An action whose agent is the T found on the object it runs on.
    /// </summary>
    public abstract class ActionTask<T> : ActionTask where T : class
    {
        public new T agent { get; private set; }

        private protected override void OnAgentSet()
        {
            var component = base.agent;
            agent = component as T ?? (component != null ? component.GetComponent<T>() : null);
        }
    }
}
