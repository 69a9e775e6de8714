// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Melmedex.Core.Addins
{
    /// <summary>What an add-in does first when it loads: registers its commands and queries, loads its translations.</summary>
    public static partial class LoadTimeInitializer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterCommandsAndQueries(AddinLoadContext context)
        {
            context.CommandManager.RegisterAll(Assembly.GetCallingAssembly());
        }

        /// <summary>The stand-in shows every text as written: there is no translation to load.</summary>
        public static void LoadTranslation() { }
    }
}
