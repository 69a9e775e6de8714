// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Addins;

namespace Melmedex.ParameterManager
{
    /// <summary>The parameter manager add-in; its commands are registered with the schematic's (one framework assembly).</summary>
    public partial class ParameterManagerAddin : AddinBase
    {
        public override void Load(AddinLoadContext context)
        {
            context.CommandManager.RegisterAll(typeof(ParameterManagerAddin).Assembly);
        }
    }
}
