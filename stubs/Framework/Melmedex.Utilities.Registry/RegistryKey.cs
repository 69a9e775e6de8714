// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities.Registry
{
    /// <summary>A key of the host's registry.</summary>
    public partial class RegistryKey
    {
        private readonly Microsoft.Win32.RegistryKey _key;

        internal RegistryKey(Microsoft.Win32.RegistryKey key) { _key = key; }

        public int SubKeyCount { get { return _key.SubKeyCount; } }

        public int NumberOfValues { get { return _key.ValueCount; } }

        public string GetSubKeyNameAtIndex(int index) { return _key.GetSubKeyNames()[index]; }

        public string GetValueName(int index) { return _key.GetValueNames()[index]; }

        public RegistryKey OpenSubKey(string name)
        {
            Microsoft.Win32.RegistryKey key = _key.OpenSubKey(name, true);
            return key == null ? null : new RegistryKey(key);
        }

        public object GetValue(string name) { return _key.GetValue(name); }

        /// <summary>The value converted to the type asked for, or null.</summary>
        public object GetValue(string name, RegistryValueType type)
        {
            object value = _key.GetValue(name);
            if (value == null) return null;
            switch (type)
            {
                case RegistryValueType.DWord: return System.Convert.ToInt32(value);
                default: return value.ToString();
            }
        }

        public string GetStringValue(string name)
        {
            object value = _key.GetValue(name);
            return value == null ? null : value.ToString();
        }

        public void SetValue(string name, object value) { _key.SetValue(name, value); }

        public void Close() { _key.Close(); }
    }

    public enum RegistryValueType
    {
        String,
        DWord
    }
}
