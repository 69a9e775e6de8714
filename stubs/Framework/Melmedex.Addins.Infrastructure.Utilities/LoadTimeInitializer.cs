// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Runtime.CompilerServices;
using Melmedex.Core.Addins;

namespace Melmedex.Addins.Infrastructure.Utilities
{
    /// <summary>The infrastructure's name for Melmedex.Core.Addins.LoadTimeInitializer.</summary>
    public static partial class LoadTimeInitializer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterCommandsAndQueries(AddinLoadContext context)
        {
            context.CommandManager.RegisterAll(System.Reflection.Assembly.GetCallingAssembly());
        }

        public static void LoadTranslation() { Melmedex.Core.Addins.LoadTimeInitializer.LoadTranslation(); }
    }
}
