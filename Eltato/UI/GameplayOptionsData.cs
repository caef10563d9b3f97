/*
 * Serializable gameplay options for sub-weapon combo, damage popups, screen shake and gamepad
 * vibration, all enabled by default.
 */
using Eltato.Persistence;
using System;
using UnityEngine;

namespace Eltato.UI
{
    [Serializable]
    public class GameplayOptionsData
    {
        public bool subWeaponCombo = true;
        public bool damagePopup = true;
        public bool screenShake = true;
        public bool gamepadVibration = true;
    }
}
