// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    public partial class ResetComponentCommand
    {
        /// <summary>Resets the component's cell.</summary>
        public static void InvokeAndWait(DataReference component)
        {
            IFullContext context = CurrentContext.AsCommandContext;
            InvokeAndWait(context, context.Project.Bind<ComponentEntity>(component).DataContainer);
        }
    }
}
