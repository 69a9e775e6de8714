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

        /// <summary>Container type of a Fluent solution cell.</summary>
        public const string SolutionContainerType = "Melmedex.Fluent.Addin:SolutionContainer";

        /// <summary>Container type of a Fluent meshing (TGrid) cell.</summary>
        public const string TGridContainerType = "Melmedex.Fluent.Addin:TGridContainer";

        /// <summary>The key the add-in names itself with when it opens or locks its containers.</summary>
        public static readonly string containerKey = "Fluent";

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
