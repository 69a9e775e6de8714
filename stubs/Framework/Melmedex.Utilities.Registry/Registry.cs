// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities.Registry
{
    /// <summary>The host's settings registry: the machine's registry (the current user's hive; Mono keeps it in
    /// files). Key paths may be written with '/' or '\'.</summary>
    public static partial class Registry
    {
        private static string Normalize(string path)
        {
            return path.Replace('/', '\\').Trim('\\');
        }

        /// <summary>The key, or null where there is none.</summary>
        public static RegistryKey TryOpenKey(string path)
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Normalize(path), true);
            return key == null ? null : new RegistryKey(key);
        }

        /// <summary>The key; a missing key is an error.</summary>
        public static RegistryKey OpenKey(string path)
        {
            RegistryKey key = TryOpenKey(path);
            if (key == null) throw new System.IO.IOException("The registry key '" + path + "' does not exist.");
            return key;
        }

        public static RegistryKey CreateKey(string path)
        {
            return new RegistryKey(Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Normalize(path)));
        }
    }
}
