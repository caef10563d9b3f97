// Stand-in for ParadoxNotion's NodeCanvas API, written for this project: a condition as a graph checks
// it. The first Check enables it (OnInit once, OnEnable), then asks OnCheck; Disable calls OnDisable.
using UnityEngine;

namespace NodeCanvas.Framework
{
    public abstract class ConditionTask : Task
    {
        private bool enabled;

        public bool Check(Component agent, Blackboard blackboard)
        {
            BindAgent(agent, blackboard);
            if (!enabled)
            {
                enabled = true;
                OnEnable();
            }
            return OnCheck();
        }

        public void Disable()
        {
            if (!enabled) return;
            enabled = false;
            OnDisable();
        }

        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual bool OnCheck() => true;
    }

    /// <summary>
    /// A condition whose agent is the T found on the object it runs on.
    /// </summary>
    public abstract class ConditionTask<T> : ConditionTask where T : class
    {
        public new T agent { get; private set; }

        private protected override void OnAgentSet()
        {
            var component = base.agent;
            agent = component as T ?? (component != null ? component.GetComponent<T>() : null);
        }
    }
}
