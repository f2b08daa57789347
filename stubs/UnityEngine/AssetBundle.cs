// Stands in for Unity's AssetBundle, its requests and Caching: a bundle is known by its file, and its assets are blank placeholders named as asked (stand-in; see README).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>The bundle's file is not parsed: LoadAsset gives a blank asset of the asked type and name; listing gives nothing.</summary>
    public sealed class AssetBundle : Object
    {
        private static readonly Dictionary<string, AssetBundle> loaded = new Dictionary<string, AssetBundle>();

        private AssetBundle()
        {
        }

        /// <summary>Null (with an error logged) if the file is missing or a bundle of that name is already loaded, as in Unity.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return Open(path);
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            return new AssetBundleCreateRequest(LoadFromFile(path));
        }

        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            foreach (AssetBundle b in new List<AssetBundle>(loaded.Values))
            {
                b.Unload(unloadAllObjects);
            }
        }

        internal static AssetBundle Open(string source)
        {
            string key = Path.GetFileName(source.Replace('\\', '/').TrimEnd('/'));
            if (loaded.ContainsKey(key))
            {
                Debug.LogError("The AssetBundle '" + source + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            AssetBundle bundle = new AssetBundle { name = key };
            loaded[key] = bundle;
            return bundle;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)LoadAsset(name, typeof(T));
        }

        public Object LoadAsset(string name, Type type)
        {
            return Placeholders.Blank(type, name);
        }

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            return new AssetBundleRequest(LoadAsset(name, typeof(T)));
        }

        public T[] LoadAllAssets<T>() where T : Object
        {
            return new T[0];
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (name != null && loaded.TryGetValue(name, out AssetBundle b) && ReferenceEquals(b, this))
            {
                loaded.Remove(name);
            }
        }
    }

    /// <summary>Done when made: the placeholder is ready at once.</summary>
    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset)
        {
            this.asset = asset;
            Finish();
        }

        public Object asset { get; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle)
        {
            assetBundle = bundle;
            Finish();
        }

        public AssetBundle assetBundle { get; }
    }

    /// <summary>Nothing is cached (see WWW.LoadFromCacheOrDownload), so clearing always succeeds.</summary>
    public static class Caching
    {
        public static bool ClearCache() => true;
    }

    /// <summary>Blank stand-ins for assets the build does not have.</summary>
    internal static class Placeholders
    {
        internal static Object Blank(Type type, string name)
        {
            Object o;
            if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                o = new Texture2D(8, 8);
            }
            else if (type == typeof(Sprite))
            {
                o = Sprite.Create(new Texture2D(8, 8), new Rect(0f, 0f, 8f, 8f), default(Vector2));
            }
            else if (type == typeof(Object) || type == typeof(GameObject))
            {
                o = Resources.BlankPrefab(name);
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                return type.IsAbstract ? null : Resources.BlankPrefab(name).AddComponent(type);
            }
            else
            {
                o = type.IsAbstract ? null : (Object)Activator.CreateInstance(type, true);
            }
            if (o != null)
            {
                o.name = name;
            }
            return o;
        }
    }
}
