// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Commands
{
    public static partial class UpdateComponentCommand
    {
        /// <summary>Updates the component; refreshResultsRequired: the stand-in's update does not refresh results cells, so it asks for nothing more.</summary>
        public static void InvokeAndWait(IProtectedContext context, DataReference component, bool refreshResultsRequired)
        {
            InvokeAsync(context, component, false, false).Wait();
        }
    }
}
