// Stand-in of the native engine's settings set (see Engine.cs): values by key, in the order they were first set.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Melmedex.DesignXplorer.Utils;
using static Melmedex.Stubs.DesignXplorerEngine.Engine;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    [Guid("2b00bae5-51e7-45db-9750-5eba69dcc886")]
    [Serializable]
    public class DXSettings : IDXSettings
    {
        private readonly List<string> _keys = new List<string>();
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public int Count => _keys.Count;
        public object this[int index0Based] => _values[_keys[index0Based]];
        public void put_Setting(string bsKey, object vtSetting)
        {
            if (!_values.ContainsKey(bsKey)) _keys.Add(bsKey);
            _values[bsKey] = vtSetting;
        }
        public object get_Setting(string bsKey)
        {
            _values.TryGetValue(bsKey, out object value);
            return value;
        }
        public bool get_Exists(string bsKey) => _values.ContainsKey(bsKey);
        public string get_Key(int index0Based) => _keys[index0Based];
        public void Save(object pUnk) => throw Unused();
        public void Resume(object pUnk) => throw Unused();
        public void SaveToFile(string bsFileName) => throw Unused();
        public void ResumeFromFile(string bsFileName) => throw Unused();
        public void RemoveSetting(string bsKey)
        {
            _keys.Remove(bsKey);
            _values.Remove(bsKey);
        }
        public void Clear()
        {
            _keys.Clear();
            _values.Clear();
        }
        public void CopyTo(IDXSettings pOther)
        {
            foreach (string k in _keys) pOther.put_Setting(k, _values[k]);
        }
        public void get_KeySetting(int index0Based, out string bsKey, out object vtSetting)
        {
            bsKey = _keys[index0Based];
            vtSetting = _values[bsKey];
        }
    }
}
