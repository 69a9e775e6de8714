// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;
using System.Linq;
using System;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>The forms without a context: they run in the session's context.</summary>
    public partial class RefreshComponentCommand
    {
        public static void InvokeAndWait(DataReference Component)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, Component);
        }

        public static CommandAsyncResult InvokeAsync(DataReference component)
        {
            return InvokeAsync(CurrentContext.AsCommandContext, component);
        }
    }
}
