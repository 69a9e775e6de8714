// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Commands
{
    public static partial class UpdateComponentCommand
    {
        /// <summary>Updates the component (its upstream ones are the caller's to update).</summary>
        public static void InvokeAndWait(DataReference component, bool updateUpstream, bool forceUpdate)
        {
            InvokeAndWait(component, false);
        }
    }
}
