// Stand-in for UnityEngine.Debug: writes log lines to the console (errors and warnings marked).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string kind, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(kind + text);
            Application.Logged(text, kind == "" ? LogType.Log : kind == "WARNING: " ? LogType.Warning : kind == "ERROR: " ? LogType.Error : LogType.Exception);
        }

        public static void Log(object message) { Write("", message); }

        /// <summary>
        /// The context is ignored. In Unity it only ties the message to that object in the Editor.
        /// </summary>
        public static void Log(object message, Object context) { Write("", message); }

        public static void LogWarning(object message) { Write("WARNING: ", message); }

        public static void LogWarning(object message, Object context) { Write("WARNING: ", message); }

        public static void LogError(object message) { Write("ERROR: ", message); }

        public static void LogException(Exception exception) { Write("EXCEPTION: ", exception); }
    }
}
