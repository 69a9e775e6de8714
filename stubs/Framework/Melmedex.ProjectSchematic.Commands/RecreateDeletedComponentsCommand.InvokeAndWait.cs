// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;
using System.Linq;
using System;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>The forms without a context: they run in the session's context.</summary>
    public partial class RecreateDeletedComponentsCommand
    {
        public static void InvokeAndWait(DataReference System)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, System);
        }
    }
}
