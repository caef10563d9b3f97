/*
 * Keeps the master, music and sound effect volumes in an AudioOptionsData that LoadAudioSettings
 * loads or creates, shows them on the navigators from 0 to 10 and sets them on the audio buses.
 * Each navigator change sets its bus at once, and disabling the page saves the data.
 */
using FMODUnity;
using UnityEngine;
using Eltato.UIElements;
using Eltato.Persistence;

namespace Eltato.UI
{
    public class AudioSettings : MonoBehaviour
    {
        [SerializeField] private NavigatorInt masterNavigator = null;
        [SerializeField] private NavigatorInt musicNavigator = null;
        [SerializeField] private NavigatorInt sfxNavigator = null;

        /// <summary>
        /// The loudest step, a bus's full volume.
        /// </summary>
        private const int MaxVolume = 10;
        private const string MasterBus = "bus:/";
        private const string MusicBus = "bus:/Music";
        private const string SfxBus = "bus:/SFX";

        private AudioOptionsData audioData;

        public void LoadAudioSettings()
        {
            if (PersistenceManager.ContainsGlobalFile<AudioOptionsData>())
                audioData = PersistenceManager.LoadGlobalFile<AudioOptionsData>(null);

            else
            {
                audioData = new AudioOptionsData();
                PersistenceManager.SaveGlobalFile(audioData);
            }

            var range = new Vector2Int(0, MaxVolume);
            masterNavigator.Init(range, (int)audioData.masterVolume);
            musicNavigator.Init(range, (int)audioData.musicVolume);
            sfxNavigator.Init(range, (int)audioData.sfxVolume);

            SetBusVolume(MasterBus, audioData.masterVolume);
            SetBusVolume(MusicBus, audioData.musicVolume);
            SetBusVolume(SfxBus, audioData.sfxVolume);
        }

        private void OnDisable()
        {
            PersistenceManager.SaveGlobalFile(audioData);
        }

        public void OnSetMasterVolume(int volume)
        {
            audioData.masterVolume = volume;
            SetBusVolume(MasterBus, volume);
        }

        public void OnSetMusicVolume(int volume)
        {
            audioData.musicVolume = volume;
            SetBusVolume(MusicBus, volume);
        }

        public void OnSetSfxVolume(int volume)
        {
            audioData.sfxVolume = volume;
            SetBusVolume(SfxBus, volume);
        }

        private static void SetBusVolume(string bus, float volume)
        {
            RuntimeManager.GetBus(bus).setVolume(volume / MaxVolume);
        }
    }
}
