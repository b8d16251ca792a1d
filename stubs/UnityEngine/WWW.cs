// Stand-in for the Unity engine: downloads, asset bundles and their cache. Plain: a download to an http(s) URL
// never reaches the network and completes at once with an error; a local file completes without one. The
// stand-in reads no asset bundle format, so a download or a file gives no bundle and a bundle holds nothing.
using System;
using System.IO;

namespace UnityEngine
{
    public class Texture2D : Texture { }

    public class WWW : IDisposable
    {
        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            if (url.StartsWith("http://") || url.StartsWith("https://"))
                error = "Cannot connect to destination host: the stand-in has no network (" + url + ")";
            else if (!File.Exists(path))
                error = "Couldn't open file " + path;
        }

        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public string error { get; }
        public AssetBundle assetBundle { get { return null; } }
        public Texture2D texture { get { return new Texture2D(); } }

        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        public static AssetBundle CreateFromFile(string path) { return null; }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { return new AssetBundleCreateRequest { isDone = true }; }

        public Object mainAsset { get { return null; } }

        public Object Load(string name, Type type) { return null; }

        public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest { isDone = true }; }

        public Object[] LoadAllAssets() { return new Object[0]; }

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }

        public static bool IsVersionCached(string url, int version) { return false; }
    }
}
