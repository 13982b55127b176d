// Stand-in for the Unity engine (UnityEngine.Resources, TextAsset, AssetBundle): there are no
// assets. Resources.Load finds only what the host put there (EngineHost.AddResource: blank
// stand-ins for assets that a caller cannot do without), else null; the typed Load gives a blank
// placeholder for the assets that callers use at once (Sprite, Texture, AudioClip) and null for
// the rest. An asset bundle cannot be read here: it loads as a bundle with no assets.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        internal static Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            return path != null && s_assets.TryGetValue(path, out asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            T found = Load(path) as T;
            if ((object)found != null) return found;
            if (typeof(T) == typeof(AudioClip)) return (T)(Object)new AudioClip { name = path };
            Texture2D tex = new Texture2D(1, 1);
            tex.name = path;
            if (typeof(T) == typeof(Sprite)) return (T)(Object)Sprite.Create(tex, new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
            return typeof(T) == typeof(Texture) ? (T)(Object)tex : null;
        }

        public static void UnloadAsset(Object assetToUnload) { }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public class TextAsset : Object
    {
        byte[] m_bytes = new byte[0];

        public TextAsset() { }

        public TextAsset(byte[] bytes) { m_bytes = bytes; }

        public byte[] bytes { get { return m_bytes; } }
    }

    public class AssetBundle : Object
    {
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
        {
            AssetBundleCreateRequest request = new AssetBundleCreateRequest();
            request.m_assetBundle = new AssetBundle();
            return request;
        }

        public string[] GetAllAssetNames() { return new string[0]; }

        public T LoadAsset<T>(string name) where T : Object { return null; }

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle m_assetBundle;

        public AssetBundle assetBundle { get { return m_assetBundle; } }
    }
}
