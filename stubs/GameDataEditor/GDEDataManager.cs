// Stands in for the Game Data Editor plug-in's runtime: the data store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        // Key -> field values; the schema name is under "_gdeSchema".
        public static Dictionary<string, object> DataDictionary { get; private set; }

        public static bool Init(string path)
        {
            DataDictionary = (Dictionary<string, object>)Read(JsonDocument.Parse(File.ReadAllText(path)).RootElement);
            return true;
        }

        static object Read(JsonElement e) => e.ValueKind switch
        {
            JsonValueKind.Object => e.EnumerateObject().ToDictionary(p => p.Name, p => Read(p.Value)),
            JsonValueKind.Array => e.EnumerateArray().Select(Read).ToList(),
            JsonValueKind.Number => e.GetDouble(),
            JsonValueKind.String => e.GetString(),
            _ => e.ValueKind == JsonValueKind.True
        };

        public static object Raw(string key, string field)
        {
            return DataDictionary.TryGetValue(key, out var d) && ((Dictionary<string, object>)d).TryGetValue(field, out var v) ? v : null;
        }

        // A value saved in PlayerPrefs under "<key>_<field>" wins over the json value.
        public static T Get<T>(string key, string field)
        {
            string k = key + "_" + field;
            object r = Raw(key, field), v;
            var c = r as Dictionary<string, object>;
            float F(string s, float d) => PlayerPrefs.GetFloat(k + s, c != null && c.TryGetValue(s, out var x) ? Convert.ToSingle(x) : d);
            if (typeof(T) == typeof(int))
                v = PlayerPrefs.GetInt(k, Convert.ToInt32(r ?? 0));
            else if (typeof(T) == typeof(bool))
                v = PlayerPrefs.GetInt(k, Convert.ToInt32(r ?? 0)) != 0;
            else if (typeof(T) == typeof(float))
                v = PlayerPrefs.GetFloat(k, Convert.ToSingle(r ?? 0));
            else if (typeof(T) == typeof(Color))
                v = new Color(F("r", 1), F("g", 1), F("b", 1), F("a", 1));
            else if (typeof(T) == typeof(Vector2))
                v = new Vector2(F("x", 0), F("y", 0));
            else
                v = PlayerPrefs.GetString(k, (string)r);
            return (T)v;
        }

        public static void Set(string key, string field, object v)
        {
            string k = key + "_" + field;
            if (v is int i)
                PlayerPrefs.SetInt(k, i);
            else if (v is bool b)
                PlayerPrefs.SetInt(k, b ? 1 : 0);
            else if (v is float f)
                PlayerPrefs.SetFloat(k, f);
            else if (v is Color c)
            {
                PlayerPrefs.SetFloat(k + "r", c.r);
                PlayerPrefs.SetFloat(k + "g", c.g);
                PlayerPrefs.SetFloat(k + "b", c.b);
                PlayerPrefs.SetFloat(k + "a", c.a);
            }
            else
                PlayerPrefs.SetString(k, (string)v);
        }
    }
}
