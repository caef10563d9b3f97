/*
 * A struct, so it is copied by value: a male flag, two animator overrides and a UI fill color.
 */
using System;
using UnityEngine;

namespace Eltato.Data
{
    [Serializable]
    public struct PlayerAppearence
    {
        public bool male;
        public AnimatorOverrideController gameplayAnimator;
        public AnimatorOverrideController uiAnimator;
        public Color uiFillColor;
    }
}
