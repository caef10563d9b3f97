// Stand-in for Unity's Cinemachine API, written for this project: plain. A virtual camera keeps its
// pipeline components on its own object; the noise component holds its profile and gains; the 2D
// confiner holds its bounding shape. Nothing moves a camera.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public T GetCinemachineComponent<T>() where T : Component => GetComponent<T>();

        public T AddCinemachineComponent<T>() where T : Component => gameObject.AddComponent<T>();

        public void DestroyCinemachineComponent<T>() where T : Component => DestroyImmediate(GetComponent<T>());
    }

    public class CinemachineBasicMultiChannelPerlin : MonoBehaviour
    {
        public NoiseSettings m_NoiseProfile;
        public float m_AmplitudeGain;
        public float m_FrequencyGain;
    }

    /// <summary>A noise profile asset.</summary>
    public class NoiseSettings : ScriptableObject { }

    public class CinemachineConfiner2D : MonoBehaviour
    {
        public Collider2D m_BoundingShape2D;
    }
}
