// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Solving.Sec
{
    public static partial class SecPluginExecutables
    {
        static SecPluginExecutables()
        {
            // The Icepak solver of the installation (AWP_ROOT/Icepak).
            executables.Add("icepak", new[] { "%AWP_ROOT%/Icepak/bin/icepak", "%AWP_ROOT%/Icepak/bin/icepak.exe" });
        }
    }
}
