/*
 * Hooks this assembly's commands into the host: Load registers them from the executing assembly
 * through the context's command manager, and Unload removes those belonging to the same assembly.
 */
using Melmedex.Core.Addins;
using System.Reflection;

namespace Melmedex.Fluent.External
{
    public class Addin : AddinBase
    {
        /// <summary>
        /// Must match this class's full name, "Melmedex.Fluent.External.Addin".
        /// </summary>
        internal static string AddinType
        {
            get
            {
                return "Melmedex.Fluent.External.Addin";
            }
        }

        public override void Load(AddinLoadContext context)
        {
            context.CommandManager.RegisterAllFromExecutingAssembly();
        }

        public override void Unload(AddinUnloadContext context)
        {
            // Unregistering by the executing assembly matches the assembly that Load registered
            // from.
            context.CommandManager.UnregisterAllFromAssembly(Assembly.GetExecutingAssembly());
        }
    }


}
