/*
 * A sound asset: the audio event it plays.
 */
using FMODUnity;
using UnityEngine;

namespace Eltato.Audio
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Audio/Sound Data", fileName = "SoundData")]
    public class SoundData : ScriptableObject
    {
        [SerializeField] private EventReference soundEvent;

        public EventReference SoundEvent => soundEvent;
    }
}
