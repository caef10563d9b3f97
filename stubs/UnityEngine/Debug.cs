// Stand-in for Unity's UnityEngine API, written for this project: the log goes to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static event Action<string, LogType> Logged;

        public static void Log(object message) => Write(message, LogType.Log);
        /// <summary>
        /// The context argument is ignored here; Unity uses it to highlight that object in the
        /// editor.
        /// </summary>
        public static void Log(object message, Object context) => Write(message, LogType.Log);
        public static void LogWarning(object message) => Write(message, LogType.Warning);
        public static void LogWarning(object message, Object context) => Write(message, LogType.Warning);
        public static void LogError(object message) => Write(message, LogType.Error);
        public static void LogError(object message, Object context) => Write(message, LogType.Error);
        public static void LogException(Exception exception) => Write(exception, LogType.Exception);
        public static void LogFormat(string format, params object[] args) => Write(string.Format(format, args), LogType.Log);
        /// <summary>
        /// Draws nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f) { }

        private static void Write(object message, LogType type)
        {
            string text = message?.ToString() ?? "Null";
            Console.WriteLine(type == LogType.Log ? text : $"[{type}] {text}");
            Logged?.Invoke(text, type);
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }
}
