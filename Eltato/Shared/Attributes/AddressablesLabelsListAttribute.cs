/*
 * Shows a string field as a list of the project's Addressables labels to pick from.
 */
using System;
using UnityEngine;

namespace Eltato.Shared.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class AddressablesLabelsListAttribute : PropertyAttribute
    {
    }
}
