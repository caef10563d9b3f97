/*
 * Mixes the shake track each frame: it reads the active clip's noise profile and blend weight,
 * reports them to Shaker, and writes them into the bound virtual camera's Perlin noise component.
 * The camera is bound once, on the first frame in which Shaker reports an active shake. At that
 * point its existing noise settings are captured, or a noise component is added if it has none. On
 * destroy the captured settings are put back, or the added component is removed, and Shaker is
 * sent an empty result.
 */
using System;
using Cinemachine;
using Eltato.Shake;
using Eltato.Shared.ExtensionMethods;
using UnityEngine.Playables;

namespace Eltato.Timeline.Shake
{
    [Serializable]
    public class ShakeMixer : PlayableBehaviour
    {
        private NoiseSettings defaultNoise;
        private float defaultAmplitude;
        private float defaultFrequency;
        /// <summary>
        /// True when the camera already had a Perlin component whose settings were captured; false
        /// means this mixer added the component and removes it on destroy.
        /// </summary>
        private bool hasDefaultValue;
        private CinemachineVirtualCamera currentCinemachine;
        private CinemachineBasicMultiChannelPerlin currentChanel;

        public override void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
            var inputCount = playable.GetCurrentInputIndex();
            var weight = 0f;
            var result = new ShakeResult();
            NoiseSettings noiseSettings = null;

            // An index of -1 means no clip input is playing, so an empty ShakeResult with zero
            // weight is reported.
            if (inputCount != -1 && playable.GetInput(inputCount).TryGetBehaviour(out NoiseControlBehaviour input))
            {
                weight = playable.GetInputWeight(inputCount);
                noiseSettings = input.NoiseSettings;
                result = new ShakeResult(noiseSettings, weight);
            }

            Shaker.UpdateShake(result);

            if (!Shaker.ShakeActive)
            {
                if (currentChanel)
                {
                    currentChanel.m_FrequencyGain = 0f;
                    currentChanel.m_AmplitudeGain = 0f;
                }

                return;
            }

            // If the track has no virtual camera bound, the frame is skipped and binding is tried
            // again on the next frame.
            if (!currentCinemachine)
            {
                currentCinemachine = playerData as CinemachineVirtualCamera;
                if (!currentCinemachine)
                {
                    return;
                }
            
                BindCamera();
            }

            // One weight drives both gains, so a clip halfway through its blend (weight 0.5)
            // shakes at half amplitude and half frequency.
            currentChanel.m_FrequencyGain = weight;
            currentChanel.m_AmplitudeGain = weight;
            currentChanel.m_NoiseProfile = noiseSettings;
        }

        private void BindCamera()
        {
            currentChanel = currentCinemachine.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
            hasDefaultValue = !!currentChanel;
            if (hasDefaultValue)
            {
                defaultNoise = currentChanel.m_NoiseProfile;
                defaultAmplitude = currentChanel.m_AmplitudeGain;
                defaultFrequency = currentChanel.m_FrequencyGain;
            }
            else
            {
                currentChanel = currentCinemachine.AddCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
            }
        }

        public override void OnPlayableDestroy(Playable playable)
        {
            // When no camera was ever bound, nothing was changed, so there is nothing to restore
            // and Shaker is not notified.
            if (!currentCinemachine)
            {
                return;
            }

            if (hasDefaultValue)
            {
                currentChanel.m_NoiseProfile = defaultNoise;
                currentChanel.m_AmplitudeGain = defaultAmplitude;
                currentChanel.m_FrequencyGain = defaultFrequency;
            }
            else
            {
                currentCinemachine.DestroyCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
            }

            currentChanel = null;
            Shaker.UpdateShake(new ShakeResult());
        }
    }
}
