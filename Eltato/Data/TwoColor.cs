/*
 * Pairs a primary and a secondary Color; as a struct, it is copied by value.
 */
using System;
using UnityEngine;

namespace Eltato.Data
{
    [Serializable]
    public struct TwoColor
    {
        public Color primary;
        public Color secondary;
    }
}
