/*
 * Draws a serialized class's fields inside a box in the inspector, with or without its label as
 * the box title.
 */
using System;
using UnityEngine;

namespace Eltato
{
    [AttributeUsage(AttributeTargets.Field)]
    public class CustomBoxAttribute : PropertyAttribute
    {
        public bool ShowLabel { get; }

        public CustomBoxAttribute(bool showLabel = true)
        {
            ShowLabel = showLabel;
        }
    }
}
