// Stand-in for the Unity engine's input system, written for this project: the actions asset keeps
// its binding overrides as the JSON text it was last given, and gives that text back.
namespace UnityEngine.InputSystem
{
    public class InputActionAsset
    {
        private string bindingOverrides = string.Empty;

        public string SaveBindingOverridesAsJson() => bindingOverrides;

        public void LoadBindingOverridesFromJson(string json, bool removeExisting = true) => bindingOverrides = json;
    }
}
