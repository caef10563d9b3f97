/*
 * Keeps the player's rebound controls in an InputOptionsData that LoadInputSettings loads or
 * creates and hands to the input actions. Disabling the page stores the actions' current binding
 * overrides and saves the data.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Eltato.Persistence;

namespace Eltato.UI
{
    public class ControlsSettings : MonoBehaviour
    {
        private InputOptionsData inputData;

        public void LoadInputSettings()
        {
            if (PersistenceManager.ContainsGlobalFile<InputOptionsData>())
                inputData = PersistenceManager.LoadGlobalFile<InputOptionsData>(null);

            else
            {
                inputData = new InputOptionsData();
                PersistenceManager.SaveGlobalFile(inputData);
            }

            // The default, empty, leaves every binding as the actions define it.
            if (!string.IsNullOrEmpty(inputData.bindingOverrides))
                InputSystem.actions.LoadBindingOverridesFromJson(inputData.bindingOverrides);
        }

        private void OnDisable()
        {
            inputData.bindingOverrides = InputSystem.actions.SaveBindingOverridesAsJson();
            PersistenceManager.SaveGlobalFile(inputData);
        }
    }
}
