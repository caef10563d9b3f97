// Stand-in for ParadoxNotion's NodeCanvas API, written for this project: the base of graph tasks. A new
// task gets an empty BBParameter in each parameter field, as a graph gives its nodes; the host hands
// the agent and the blackboard when it runs the task, and sets the parameters' values itself.
using System;
using System.Collections;
using System.Reflection;
using ParadoxNotion.Design;
using UnityEngine;

namespace NodeCanvas.Framework
{
    public abstract class Task
    {
        private bool initialized;

        protected Task()
        {
            foreach (var field in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (typeof(BBParameter).IsAssignableFrom(field.FieldType) && field.GetValue(this) == null)
                    field.SetValue(this, Activator.CreateInstance(field.FieldType));
            }
        }

        public Component agent { get; private set; }
        public Blackboard blackboard { get; private set; }
        public string name => GetType().GetCustomAttribute<NameAttribute>()?.name ?? GetType().Name;
        protected virtual string info => name;
        protected string agentInfo => agent != null ? agent.name : "Self";

        /// <summary>
        /// Binds the agent (the task's agent type taken from it, as a graph owner's component) and
        /// runs OnInit the first time.
        /// </summary>
        private protected void BindAgent(Component agent, Blackboard blackboard)
        {
            this.agent = agent;
            this.blackboard = blackboard;
            OnAgentSet();
            if (initialized) return;
            initialized = true;
            var error = OnInit();
            if (error != null) Debug.LogError($"{name}: {error}");
        }

        private protected virtual void OnAgentSet() { }

        protected virtual string OnInit() => null;

        /// <summary>
        /// A task's coroutines run through the engine loop on a MonoBehaviour of its agent's object,
        /// as a graph runs them on its owner.
        /// </summary>
        private MonoBehaviour CoroutineRunner => agent as MonoBehaviour ?? agent.GetComponent<MonoBehaviour>();

        protected Coroutine StartCoroutine(IEnumerator routine) => CoroutineRunner.StartCoroutine(routine);

        protected void StopCoroutine(Coroutine routine) => CoroutineRunner.StopCoroutine(routine);
    }
}
