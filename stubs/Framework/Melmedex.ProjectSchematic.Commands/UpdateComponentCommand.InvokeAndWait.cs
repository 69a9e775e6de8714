// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Update;
using System.Linq;
using System.Reflection;
using System;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>The forms without a context: they run in the session's context.</summary>
    public static partial class UpdateComponentCommand
    {
        public static void InvokeAndWait(DataReference component, bool refreshResultsRequired)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, component, refreshResultsRequired);
        }
    }
}
