/*
 * Number helpers.
 */
namespace Eltato.Shared.ExtensionMethods
{
    public static class MathExtensions
    {
        /// <summary>
        /// Maps a value linearly from one range to another, without clamping: 90 from 0..360 to
        /// 0..1 gives 0.25.
        /// </summary>
        public static float Remap(this float value, float fromMin, float fromMax, float toMin, float toMax)
        {
            return toMin + (value - fromMin) * (toMax - toMin) / (fromMax - fromMin);
        }
    }
}
