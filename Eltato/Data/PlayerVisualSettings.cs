/*
 * The player's look and the timings of what is shown about the player: the appearances and
 * colours offered at character creation, the camera's look down, and the low-health, stamina and
 * game-over displays.
 */
using UnityEngine;

namespace Eltato.Data
{
    [System.Serializable]
    public class PlayerVisualSettings
    {
        [Header("Character")]
        [SerializeField] private PlayerAppearence[] appearences = new PlayerAppearence[0];
        [SerializeField] private TwoColor[] hairColors = new TwoColor[0];
        [SerializeField] private TwoColor[] skinColors = new TwoColor[0];

        [Header("Camera")]
        [SerializeField] private float downViewDistance = 3f;
        [SerializeField] private float downViewCameraSpeed = 3f;

        [Header("States")]
        /// <summary>
        /// A fall faster than this lands hard.
        /// </summary>
        [SerializeField] private float hardFallingVelocity = 20f;
        /// <summary>
        /// Seconds of running after which the player stops with its own animation.
        /// </summary>
        [SerializeField] private float runningStopTime = 0.5f;
        [SerializeField] private float timeToShowGameOver = 2f;

        [Header("HUD")]
        [SerializeField, Range(0, 100)] private float lowHealthPercentage = 25f;
        [SerializeField] private float timeToHideStamina = 2f;

        public PlayerAppearence[] Appearences => appearences;
        public TwoColor[] HairColors => hairColors;
        public TwoColor[] SkinColors => skinColors;
        public float DownViewDistance => downViewDistance;
        public float DownViewCameraSpeed => downViewCameraSpeed;
        public float HardFallingVelocity => hardFallingVelocity;
        public float RunningStopTime => runningStopTime;
        public float TimeToShowGameOver => timeToShowGameOver;
        public float LowHealthPercentage => lowHealthPercentage;
        public float TimeToHideStamina => timeToHideStamina;
    }
}
