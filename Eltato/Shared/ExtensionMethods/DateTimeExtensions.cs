using System;

namespace Eltato.Shared.ExtensionMethods
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The day in the current culture's short date form.
        /// </summary>
        public static string FormatToDate(this DateTime dateTime) => dateTime.ToString("d");

        /// <summary>
        /// The time of day in the current culture's short time form.
        /// </summary>
        public static string FormatToTime(this DateTime dateTime) => dateTime.ToString("t");
    }
}
