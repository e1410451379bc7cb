using System.Collections.Generic;
using UnityEngine;

namespace Gong.Models
{
    /// <summary>
    /// A cache of loaded resources by key, one per kind (TKind names the table). Load reads
    /// path/name from the resources once and keeps it under key; Clone hands out a copy.
    /// </summary>
    public class ResourceTable<TKind>
    {
        private static readonly Dictionary<string, Object> table = new Dictionary<string, Object>();

        public static void Clear()
        {
            table.Clear();
        }

        public static bool ContainsKey(string key)
        {
            return table.ContainsKey(key);
        }

        /// <summary>The cached resource when the key is loaded already; null when nothing is found.</summary>
        public static T Load<T>(string key, string path, string name) where T : Object
        {
            Object res;
            if (!table.TryGetValue(key, out res))
            {
                res = Resources.Load<T>(path + "/" + name);
                if (res == null)
                    return null;
                table.Add(key, res);
            }
            return res as T;
        }

        /// <summary>Keeps res under key; a key already there is replaced only with overwrite.</summary>
        public static void Add(string key, Object res, bool overwrite)
        {
            if (overwrite || !table.ContainsKey(key))
                table[key] = res;
        }

        public static T Find<T>(string key) where T : Object
        {
            Object res;
            return table.TryGetValue(key, out res) ? res as T : null;
        }

        public static T Clone<T>(string key) where T : Object
        {
            T res = Find<T>(key);
            return res == null ? null : Object.Instantiate(res);
        }
    }

    public sealed class FontTable : ResourceTable<FontTable> { }
    public sealed class ModelTable : ResourceTable<ModelTable> { }
    public sealed class ShaderTable : ResourceTable<ShaderTable> { }
    public sealed class TextureTable : ResourceTable<TextureTable> { }
    public sealed class MaterialTable : ResourceTable<MaterialTable> { }
    public sealed class AnimationTable : ResourceTable<AnimationTable> { }
}
