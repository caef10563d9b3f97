/*
 * Carries the noise profile resolved for one clip, which the track mixer reads each frame.
 */
using System;
using Cinemachine;
using UnityEngine.Playables;

namespace Eltato.Timeline.Shake
{
    [Serializable]
    public class NoiseControlBehaviour : PlayableBehaviour
    {
        public NoiseSettings NoiseSettings { get; set; }
    }
}
