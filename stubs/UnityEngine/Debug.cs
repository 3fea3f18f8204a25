// Stand-in for the Unity engine (UnityEngine): Debug logging to the error stream, and UnityException.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static Logger unityLogger { get; } = new Logger();

        public static void Log(object message) => Write(message);
        public static void LogError(object message) => Write(message);

        static void Write(object message)
        {
            if (unityLogger.logEnabled) Console.Error.WriteLine(message);
        }
    }

    public class Logger
    {
        public bool logEnabled { get; set; } = true;
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
