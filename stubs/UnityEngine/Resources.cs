// Stand-in for the Unity engine (Resources and the asset types), written from the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Blank placeholders: a prefab is a GameObject named after the path's last part (shaped by
    // Engine.RegisterPrefab if registered), not in the scene; other assets are empty.
    public static class Resources
    {
        private static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) => Load(path, typeof(GameObject));

        public static T Load<T>(string path)
            where T : Object => (T)Load(path, typeof(T));

        private static Object Load(string path, Type type)
        {
            Object o;
            if (loaded.TryGetValue((path, type), out o))
                return o;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                Object prefab;
                if (!loaded.TryGetValue((path, typeof(GameObject)), out prefab))
                    loaded[(path, typeof(GameObject))] = prefab = Engine.Prefab(path, path.Substring(path.LastIndexOf('/') + 1));
                var go = (GameObject)prefab;
                o = type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : go.Find(type) ?? Engine.Add(go, type);
            }
            else
            {
                o = (Object)Activator.CreateInstance(type, true);
                o.mName = path.Substring(path.LastIndexOf('/') + 1);
            }
            loaded[(path, type)] = o;
            return o;
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes => new byte[0];
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class AudioClip : Object
    {
    }
}
