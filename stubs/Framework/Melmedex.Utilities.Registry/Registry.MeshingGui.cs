// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities.Registry
{
    public static partial class Registry
    {
        /// <summary>Writes the registry's changes out (Mono writes each value as it is set).</summary>
        public static void Save()
        {
            Microsoft.Win32.Registry.CurrentUser.Flush();
        }
    }

    public partial class RegistryKey
    {
        public RegistryKey CreateSubKey(string name) { return new RegistryKey(_key.CreateSubKey(name)); }
    }
}
