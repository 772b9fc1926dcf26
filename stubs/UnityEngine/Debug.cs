// Stand-in for the Unity engine: Debug, writing to standard error and keeping the errors.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        /// Every error and exception logged, so the host and the tests can see them.
        public static readonly List<string> Errors = new List<string>();

        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Errors.Add(message + "");
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception, Object context)
        {
            LogError(exception + "\n  in " + context);
        }
    }
}
