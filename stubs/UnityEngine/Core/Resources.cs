// Stand-in for the Unity engine's Resources: assets and prefabs read from data files under Resources/ (see DataLoader);
// art (sprites, sounds, materials, textures, shaders, animator controllers) is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>The Resources folder: STANDIN_RESOURCES, else Resources/ beside the program.</summary>
        public static string folder
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("STANDIN_RESOURCES");
                return string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "Resources") : env;
            }
        }

        internal static void clearCache() { cache.Clear(); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + (DataLoader.isArt(type) ? type.Name : "");
            if (cache.TryGetValue(key, out Object found)) return found;
            Object result = null;
            if (DataLoader.isArt(type))
            {
                // Art gives a new blank object named after the path even when no asset is there,
                // where Unity returns null.
                result = (Object)Activator.CreateInstance(type, true);
                result.name = Path.GetFileName(path);
            }
            else if (File.Exists(fileOf(path))) result = DataLoader.loadAsset(fileOf(path), Path.GetFileName(path), key, cache);
            else return null;
            cache[key] = result;
            return result;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in LoadAll(path, typeof(T))) if (o is T t) list.Add(t);
            return list.ToArray();
        }
        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static Object[] LoadAll(string path, Type type)
        {
            List<Object> list = new List<Object>();
            string dir = Path.Combine(folder, path);
            if (!Directory.Exists(dir)) return list.ToArray();
            // Only JSON data files are found, so art without a data file is left out, and a path
            // naming a single asset gives nothing, unlike Unity's LoadAll.
            string[] files = Directory.GetFiles(dir, "*.json", SearchOption.AllDirectories);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string f in files)
            {
                string rel = Path.GetRelativePath(folder, f).Replace('\\', '/');
                Object o = Load(rel.Substring(0, rel.Length - 5), type);
                if (o != null && type.IsInstanceOfType(o)) list.Add(o);
            }
            return list.ToArray();
        }

        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

        internal static string fileOf(string path) { return Path.Combine(folder, path + ".json"); }
    }
}
