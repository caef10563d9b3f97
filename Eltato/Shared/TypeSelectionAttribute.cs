/*
 * On a [SerializeReference] field or list, lets the inspector pick the concrete type of each
 * element among the types that derive from the field's type.
 */
using System;
using UnityEngine;

namespace Eltato.Shared
{
    [AttributeUsage(AttributeTargets.Field)]
    public class TypeSelectionAttribute : PropertyAttribute
    {
    }
}
