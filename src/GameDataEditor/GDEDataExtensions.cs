/*
 * Lookup helpers over the GDE data, which is loaded from gde_data.json in the application base
 * directory on first use. GetKeysList returns the keys whose _gdeSchema matches the schema taken
 * from the type name. GetDataList turns those keys, in the same order, into typed objects through
 * TryGetCustom.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GameDataEditor
{
    public static class GDEDataExtensions
    {
        public static void InitGDEDataManager()
        {
            // Loaded once: written values live in PlayerPrefs, not in the loaded json.
            if (GDEDataManager.DataDictionary == null)
                GDEDataManager.Init(Path.Combine(AppContext.BaseDirectory, "gde_data.json"));
        }

        public static List<string> GetKeysList<T>()
        {
            InitGDEDataManager();
            // Schema name is the class name less "GDE" and the "Data" suffix: GDECarData gives "Car".
            string schema = typeof(T).Name[3..^4];
            // Each entry must be a dictionary holding _gdeSchema, or the cast or the key lookup
            // throws.
            return GDEDataManager.DataDictionary.Where(p => (string)((Dictionary<string, object>)p.Value)["_gdeSchema"] == schema).Select(p => p.Key).ToList();
        }

        public static List<T> GetDataList<T>()
        {
            return GetKeysList<T>().ConvertAll(TryGetCustom<T>);
        }

        public static T TryGetCustom<T>(string key)
        {
            TryGetCustom(key, out T value);
            return value;
        }

        public static bool TryGetCustom<T>(string key, out T value)
        {
            InitGDEDataManager();
            return GDEDataManager.DataDictionary.TryGetCustom(key, out value);
        }

        public static bool IsNullOrEmpty(this GDEUserDataData data)
        {
            // As an extension method it also works on a null receiver and returns true.
            return data == null || string.IsNullOrEmpty(data.Key);
        }
    }
}
