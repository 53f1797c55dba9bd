// Engine stand-in: Debug (each log is one line on standard error; drawing does nothing).
using System;
namespace UnityEngine
{
    public static class Debug
    {
        static void Line(string kind, object message) => Console.Error.WriteLine(kind + (message?.ToString() ?? "Null").Replace("\r", " ").Replace("\n", " "));
        public static void Log(object message) => Line("", message);
        public static void LogWarning(object message) => Line("Warning: ", message);
        public static void LogError(object message) => Line("Error: ", message);
        public static void LogException(Exception exception) => Line("Exception: ", exception.GetType().Name + ": " + exception.Message + " " + FirstFrame(exception));
        static string FirstFrame(Exception e) => (e.StackTrace ?? "").Trim().Split('\n')[0].Trim();
        /// <summary>
        /// Nothing is drawn here; Unity shows the line in the Scene view of the editor.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
