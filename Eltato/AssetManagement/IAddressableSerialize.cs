/*
 * An asset plus the Addressables labels used to find its address.
 */
using UnityEngine;

namespace Eltato.AssetManagement
{
    public interface IAddressableSerialize
    {
        string[] AssetLabels { get; }
        
        Object Asset { get; }
    }
}
