/*
 * Starts loading every asset under the inspector-set Addressables label when the component wakes,
 * without awaiting the result.
 */
using UnityEngine;
using Eltato.Shared.Attributes;

namespace Eltato.AssetManagement
{
    public class PreloadAddressablesLabel : MonoBehaviour
    {
        [SerializeField, AddressablesLabelsList]
        private string label = null!;

        private void Awake()
        {
            AssetManager.LoadAssetsFromKeyAsync<Object>(label);
        }
    }
}
