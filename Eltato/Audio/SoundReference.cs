/*
 * A sound set in the inspector. Each PlaySound starts a new instance of it, following a transform
 * or standing at a position, and hands it back so the caller can check or stop it.
 */
using System;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;

namespace Eltato.Audio
{
    [Serializable]
    public class SoundReference
    {
        [SerializeField] private SoundData soundData;

        /// <summary>Follows the parent when one is given.</summary>
        public SoundInstance PlaySound(Transform parent = null)
        {
            EventInstance instance = RuntimeManager.CreateInstance(soundData.SoundEvent);
            if (parent != null) RuntimeManager.AttachInstanceToGameObject(instance, parent);
            return Start(instance);
        }

        public SoundInstance PlaySound(Vector3 position)
        {
            EventInstance instance = RuntimeManager.CreateInstance(soundData.SoundEvent);
            instance.set3DAttributes(position);
            return Start(instance);
        }

        private static SoundInstance Start(EventInstance instance)
        {
            instance.start();
            return new SoundInstance(instance);
        }
    }
}
