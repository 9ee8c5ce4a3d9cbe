// Stands in for the Game Data Editor plug-in's runtime: base of the generated data classes.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace GameDataEditor
{
    public abstract class IGDEData
    {
        public string Key { get; }

        protected IGDEData(string key)
        {
            Key = key;
        }

        // The field name is the calling property's name.
        protected T Get<T>([CallerMemberName] string f = null) => GDEDataManager.Get<T>(Key, f);

        protected void Set(object v, [CallerMemberName] string f = null) => GDEDataManager.Set(Key, f, v);

        // A reference is stored as a data key; the object is kept while the stored key is unchanged.
        protected T Ref<T>(ref T c, [CallerMemberName] string f = null) where T : IGDEData
        {
            string k = Get<string>(f);
            if (c?.Key != k)
                GDEDataManager.DataDictionary.TryGetCustom(k, out c);
            return c;
        }

        protected List<T> GetList<T>(ref List<T> c, [CallerMemberName] string f = null) where T : IGDEData
        {
            return c ??= ((List<object>)GDEDataManager.Raw(Key, f)).Select(k =>
            {
                GDEDataManager.DataDictionary.TryGetCustom((string)k, out T v);
                return v;
            }).ToList();
        }
    }
}
