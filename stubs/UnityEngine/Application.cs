// Stand-in for Unity's Application (the engine can't be had here): level loading through Host.Scenes, data path.
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(Host.PersistentDataPath);
                return Host.PersistentDataPath;
            }
        }

        // Takes effect at the end of the current (or next) Host.Frame.
        public static void LoadLevel(string name)
        {
            Check(name);
            Host.s_pendingLevel = name;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            Check(name);
            var op = new AsyncOperation();
            op.m_scene = name;
            Host.s_loads.Add(op);
            return op;
        }

        static void Check(string name)
        {
            if (name == null || !Host.Scenes.ContainsKey(name))
            {
                throw new ArgumentException("Level '" + name + "' is not in Host.Scenes");
            }
        }
    }
}
