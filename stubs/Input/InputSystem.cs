// Stand-in for the Unity engine's input system, written for this project. Plain: the actions are
// named, and the host (a test, the start) finds them by the same name to press, release or set them.
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public static class InputSystem
    {
        private static readonly Dictionary<string, InputAction> actionsByName = new Dictionary<string, InputAction>();

        /// <summary>The project's actions asset, which keeps the binding overrides last loaded.</summary>
        public static InputActionAsset actions { get; } = new InputActionAsset();

        /// <summary>The action of that name ("Map/Action"); the actions asset is not written, so an action is made when first asked for.</summary>
        public static InputAction FindAction(string name)
        {
            if (!actionsByName.TryGetValue(name, out InputAction action))
                actionsByName[name] = action = new InputAction(name);
            return action;
        }
    }
}
