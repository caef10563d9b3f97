/*
 * Serializable video options: resolution size, a full-screen flag and a vSync value, defaulting to
 * full screen and vSync 1.
 */
using Eltato.Data;
using Eltato.Persistence;
using Eltato.UIElements;
using I2.Loc;
using System;
using UnityEngine;

namespace Eltato.UI
{
    [Serializable]
    public class VideoOptionsData
    {
        public int resolutionWidth;
        public int resolutionHeight;
        public bool fullScreen = true;
        public int vSync = 1;
    }
}
