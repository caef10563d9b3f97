/*
 * Serializable audio options holding master, music and sound effect volumes, each defaulting to
 * 10.
 */
using Eltato.Audio;
using Eltato.Persistence;
using Eltato.UIElements;
using System;
using TMPro;
using UnityEngine;

namespace Eltato.UI
{
    [Serializable]
    public class AudioOptionsData
    {
        public float masterVolume = 10f;
        public float musicVolume = 10f;
        public float sfxVolume = 10f;
    }
}
