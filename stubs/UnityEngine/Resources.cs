// Stand-in for the Unity engine: Resources.Load reads the files under Game/Resources/ (copied beside the program).
// A text file (.txt, .bytes, .csv, .json, .xml) is a TextAsset; a .view file is a prefab, built by ViewLoader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>The folder that Resources.Load reads.</summary>
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            if (!loaded.TryGetValue(path, out Object asset))
            {
                asset = Read(path);
                if (asset != null) loaded[path] = asset;
            }
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>Forgets a loaded asset: the next Load reads it again.</summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var pair in loaded.Where(p => p.Value == assetToUnload).ToList()) loaded.Remove(pair.Key);
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

        static Object Read(string path)
        {
            string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
            string stem = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == stem).OrderBy(f => f).FirstOrDefault();
            if (file == null) return null;
            if (Path.GetExtension(file) == ".view") return ViewLoader.Build(File.ReadAllLines(file), file);
            return new TextAsset(File.ReadAllBytes(file)) { name = stem };
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; }

        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

        public TextAsset(byte[] bytes) { this.bytes = bytes; }
    }
}
