// Stands in for the Game Data Editor plug-in's runtime: typed lookups.
using System;
using System.Collections.Generic;

namespace GameDataEditor
{
    public static class DictionaryExtensions
    {
        public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T value)
        {
            value = key != null && dict.ContainsKey(key) ? (T)Activator.CreateInstance(typeof(T), key) : default;
            return value != null;
        }
    }
}
