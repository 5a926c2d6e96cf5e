// Stand-in for the Unity engine's Resources: loads the assets in Resources/ beside the running
// program. A .csv or .txt file is a TextAsset; a .json file is a prefab (a GameObject, not live)
// when it has components, else an asset of the type asked for. One object per path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (!s_cache.TryGetValue(path, out asset))
            {
                asset = Read(path, systemTypeInstance);
                if (asset == null)
                {
                    return null;
                }
                s_cache[path] = asset;
            }
            // The cache holds one object per path, so a later call asking for a type that object
            // is not gives null, whereas the engine can return another asset stored at that path.
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        private static Object Read(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            foreach (string extension in new string[] { ".csv", ".txt" })
            {
                if (File.Exists(file + extension) && type.IsAssignableFrom(typeof(TextAsset)))
                {
                    TextAsset text = new TextAsset(File.ReadAllText(file + extension));
                    text.name = Path.GetFileName(path);
                    return text;
                }
            }
            if (!File.Exists(file + ".json"))
            {
                return null;
            }
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file + ".json")))
            {
                JsonElement json = document.RootElement;
                if (json.TryGetProperty("components", out _))
                {
                    return ReadPrefab(json);
                }
                // As a result, Load(path) with no type gives null for such an asset here, whereas
                // the engine returns it.
                if (type.IsAbstract || type == typeof(Object))
                {
                    return null;
                }
                Object asset = (Object)Activator.CreateInstance(type, true);
                Serialization.InitDefaults(asset, 0);
                Serialization.Fill(asset, json, null);
                asset.name = Path.GetFileName(path);
                return asset;
            }
        }

        private static GameObject ReadPrefab(JsonElement json)
        {
            JsonElement value;
            GameObject go = new GameObject(json.TryGetProperty("name", out value) ? value.GetString() : "", false);
            if (json.TryGetProperty("layer", out value))
            {
                go.layer = value.GetInt32();
            }
            foreach (JsonElement componentJson in json.GetProperty("components").EnumerateArray())
            {
                string typeName = componentJson.GetProperty("type").GetString();
                Component component = typeName == "Transform" ? go.transform : go.AddComponent(FindType(typeName));
                Serialization.Fill(component, componentJson, "type");
            }
            if (json.TryGetProperty("children", out value))
            {
                foreach (JsonElement childJson in value.EnumerateArray())
                {
                    ReadPrefab(childJson).transform.SetParent(go.transform, false);
                }
            }
            return go;
        }

        private static Type FindType(string typeName)
        {
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeName) ?? assembly.GetType("UnityEngine." + typeName);
                if (type != null && typeof(Component).IsAssignableFrom(type))
                {
                    return type;
                }
            }
            throw new FormatException("No component type " + typeName);
        }
    }
}
