/*
 * Serializable input options keeping binding overrides in one string, empty by default.
 */
using Eltato.Persistence;
using System;
using UnityEngine;

namespace Eltato.UI
{
    [Serializable]
    public class InputOptionsData
    {
        public string bindingOverrides = string.Empty;
    }
}
