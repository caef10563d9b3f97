/*
 * Holds the sound data for a door opening and for a door hitting the ground, for other code to
 * read.
 */
using Eltato.Audio;

using UnityEngine;

namespace Eltato.SceneObjects
{
    public class DoorSounds : MonoBehaviour
    {
        public SoundData openDoor;
        public SoundData hitGround;
    }
}
