/*
 * Shows a graph task's field in the inspector through Odin's property tree, so that a nested
 * serializable class gets Odin's drawers.
 */
using System;

namespace Eltato.Shared.NodeCanvas
{
    [AttributeUsage(AttributeTargets.Field)]
    public class OdinTreeAttribute : Attribute
    {
    }
}
