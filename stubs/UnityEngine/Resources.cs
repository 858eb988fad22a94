// Stand-in for Unity's Resources (the engine can't be had here): text assets from Host.ResourcesPath.
using System.IO;

namespace UnityEngine
{
    public sealed class Resources
    {
        // path without extension, relative to the Resources folder; null when there is no such file.
        public static Object Load(string path)
        {
            string full = Path.Combine(Host.ResourcesPath, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
            if (files.Length == 0) return null;
            var asset = new TextAsset(File.ReadAllText(files[0]));
            asset.name = Path.GetFileName(full);
            return asset;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.isDone = true;
            op.progress = 1f;
            return op;
        }
    }
}
