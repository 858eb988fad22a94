// Stand-in for Unity's Debug (the engine can't be had here): writes to the console.
using System;

namespace UnityEngine
{
    public sealed class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }
}
