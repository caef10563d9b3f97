namespace Eltato.Shake
{
    /// <summary>
    /// Where the shake tracks report the shake they play each frame, and whether the screen may
    /// shake at all.
    /// </summary>
    public static class Shaker
    {
        /// <summary>
        /// The screen-shake option of the gameplay settings (GameplayOptionsData.screenShake), on
        /// by default as the option is; while it is off the shake tracks leave the camera still.
        /// </summary>
        public static bool ShakeActive { get; set; } = true;

        /// <summary>
        /// The shake reported last; an empty result once no clip shakes.
        /// </summary>
        public static ShakeResult CurrentShake { get; private set; } = new ShakeResult();

        public static void UpdateShake(ShakeResult result)
        {
            CurrentShake = result;
        }
    }
}
