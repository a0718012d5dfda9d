// Stand-in for UnityEngine.Resources: loads from a folder (Resources.folder, not a Unity member; "Resources" in the run's folder unless set) as AssetBundle reads a file: text, "#prefab" placeholder or blank GameObject.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static string folder { get; set; } = Path.GetFullPath("Resources");

        public static Object Load(string path)
        {
            string file = Path.Combine(folder, path);
            string dir = Path.GetDirectoryName(file);
            if (!Directory.Exists(dir)) return null;
            foreach (string candidate in Directory.GetFiles(dir, Path.GetFileName(file) + ".*"))
                if (Path.GetFileNameWithoutExtension(candidate) == Path.GetFileName(file))
                    return AssetBundle.AssetFromBytes(Path.GetFileName(file), File.ReadAllBytes(candidate));
            return File.Exists(file) ? AssetBundle.AssetFromBytes(Path.GetFileName(file), File.ReadAllBytes(file)) : null;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(true); }

        public static void UnloadAsset(Object assetToUnload) { }
    }
}
