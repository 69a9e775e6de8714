// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;
using System.Linq;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>The forms without a context: they run in the session's context.</summary>
    public static partial class DeleteSystemCommand
    {
        public static void InvokeAndWait(DataReference system)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, system);
        }
    }
}
