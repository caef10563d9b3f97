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

        /// <summary>
        /// The number with thousands separators of the current culture: 1234567 gives "1,234,567".
        /// </summary>
        public static string FormatToThousands(this int value)
        {
            return value.ToString("N0");
        }

        /// <summary>
        /// Seconds as hours, minutes and seconds, the hours not wrapping at a day: 90061 gives
        /// "25:01:01".
        /// </summary>
        public static string FormatToHours(this float seconds)
        {
            var time = System.TimeSpan.FromSeconds(seconds);
            return $"{(int)time.TotalHours:00}:{time.Minutes:00}:{time.Seconds:00}";
        }

        /// <summary>
        /// Seconds as a stopwatch shows them, minutes not wrapping at an hour: 83.456 gives
        /// "01:23.45".
        /// </summary>
        public static string FormatToStopwatch(this float seconds)
        {
            var time = System.TimeSpan.FromSeconds(seconds);
            return $"{(int)time.TotalMinutes:00}:{time.Seconds:00}.{time.Milliseconds / 10:00}";
        }
    }
}
