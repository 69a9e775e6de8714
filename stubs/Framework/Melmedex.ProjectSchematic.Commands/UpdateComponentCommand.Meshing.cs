// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Update;

namespace Melmedex.ProjectSchematic.Commands
{
    public static partial class UpdateComponentCommand
    {
        /// <summary>Updates the cell (and those upstream of it when asked) and waits; the options are the stand-in's defaults.</summary>
        public static void InvokeAndWait(IProtectedContext parent, DataReference component, bool updateUpstream, UpdateOptions options)
        {
            InvokeAsync(parent, component, updateUpstream, false).Wait();
        }
    }
}
