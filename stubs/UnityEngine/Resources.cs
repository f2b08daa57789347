// Stands in for Unity's Resources and TextAsset: text assets read from the resources folder; other assets are blank placeholders (engine stand-in; see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] data;

        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }

        public string text { get { return Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        private static readonly string[] TextExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml" };
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void ClearCache() { cache.Clear(); }

        private static string TextFile(string path)
        {
            if (string.IsNullOrEmpty(Engine.ResourcesRoot) || string.IsNullOrEmpty(path)) return null;
            string basePath = Path.Combine(Engine.ResourcesRoot, path.Replace('\\', '/'));
            return TextExtensions.Select(e => basePath + e).FirstOrDefault(File.Exists);
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        /// <summary>A text asset if a file of that name (without extension) is there; else a blank asset of the type (a prefab for GameObject/Object).</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + "|" + path;
            if (cache.TryGetValue(key, out Object hit) && hit) return hit;
            Object result = null;
            string file = TextFile(path);
            if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                result = new TextAsset(File.ReadAllBytes(file));
            else if (systemTypeInstance == typeof(TextAsset))
                result = null;
            else if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject))
                result = BlankPrefab(path);
            else if (typeof(Component).IsAssignableFrom(systemTypeInstance) && !systemTypeInstance.IsAbstract)
                result = BlankPrefab(path).AddComponent(systemTypeInstance);
            else if (!systemTypeInstance.IsAbstract && systemTypeInstance.GetConstructor(Type.EmptyTypes) != null)
                result = (Object)Activator.CreateInstance(systemTypeInstance);
            if (result != null)
            {
                if (!(result is Component)) result.name = Path.GetFileName(path);
                cache[key] = result;
            }
            else Debug.LogWarning("Resources.Load: nothing at '" + path + "' for " + systemTypeInstance.Name);
            return result;
        }

        /// <summary>A GameObject that stands for a prefab asset (not in the scene, copied by Instantiate): blank, or with the
        /// components that Engine.Prefabs lists for the path; their unset references are filled as in a scene.</summary>
        internal static GameObject BlankPrefab(string path)
        {
            var go = new GameObject(Path.GetFileName(path));
            Engine.RemoveRoot(go);
            go.isAsset = true;
            if (Engine.Prefabs.TryGetValue(path, out string[] types))
            {
                List<Component> made = SceneBuilder.AddComponents(go, types);
                foreach (Component c in made) SceneBuilder.FillReferences(c, made);
                Engine.PrefabBuilt?.Invoke(made);
            }
            return go;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

        /// <summary>The text assets of a folder (other kinds of asset are not here).</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) || string.IsNullOrEmpty(Engine.ResourcesRoot)) return new Object[0];
            string dir = Path.Combine(Engine.ResourcesRoot, path ?? "");
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).Where(f => TextExtensions.Contains(Path.GetExtension(f)))
                .OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (Object)new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }
}
