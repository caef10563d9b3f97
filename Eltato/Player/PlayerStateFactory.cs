/*
 * Builds one shared instance of every concrete PlayerState subclass in PlayerState's assembly,
 * sets each up with the controller, and keys it by its simple type name. Each state needs a public
 * parameterless constructor, and two states with the same name in different namespaces make Add
 * throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Eltato.Player.States;

namespace Eltato.Player
{
    public class PlayerStateFactory
    {
        private readonly Dictionary<string, PlayerState> states = new Dictionary<string, PlayerState>();

        public PlayerStateFactory(PlayerController controller)
        {
            var stateType = typeof(PlayerState);

            var types = Assembly.GetAssembly(stateType).GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && t.IsSubclassOf(stateType));

            foreach (var t in types)
            {
                PlayerState instance = Activator.CreateInstance(t) as PlayerState;
                instance.SetupState(controller);
                states.Add(t.Name, instance);
            }
        }

        /// <summary>
        /// Returns the same cached instance on each call. An abstract or unknown type throws
        /// KeyNotFoundException.
        /// </summary>
        public PlayerState GetState<T>() where T : PlayerState
        {
            var type = typeof(T).Name;
            return states[type];
        }
    }
}
