/*
 * Draws a task's serialized class field as an Odin property tree in the graph inspector.
 */
using System;

namespace Eltato.Shared.NodeCanvas
{
    [AttributeUsage(AttributeTargets.Field)]
    public class OdinTreeAttribute : Attribute
    {
    }
}
