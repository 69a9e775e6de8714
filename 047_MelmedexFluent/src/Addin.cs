using System.Reflection;
using Melmedex.Core.Addins;

namespace Melmedex.Fluent
{
    /// <summary>
    /// The Fluent add-in: registers the commands and queries of the Fluent cells, which launch the
    /// solver through the cortex communicator and drive it.
    /// </summary>
    public class Addin : AddinBase
    {
        /// <summary>Container type of a Fluent setup cell.</summary>
        public const string SetupContainerType = "Melmedex.Fluent.Addin:SetupContainer";

        public override void Load(AddinLoadContext context)
        {
            context.CommandManager.RegisterAllFromExecutingAssembly();
        }

        public override void Unload(AddinUnloadContext context)
        {
            context.CommandManager.UnregisterAllFromAssembly(Assembly.GetExecutingAssembly());
        }
    }
}
