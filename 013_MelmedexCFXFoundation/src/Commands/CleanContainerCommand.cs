/*
 * Finds the first data object in the given container that implements SourceDataObject and asks it
 * to remove its outputs; if none is found, nothing happens.
 */
using Melmedex.Core.Commands;
using Melmedex.CFX.Foundation.Data;

namespace Melmedex.CFX.Foundation.Commands
{
    /// <summary>
    /// This command removes all output files for the selected container.
    /// </summary>
    [Command(Namespace = "CFX", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    public class CleanContainerCommand : ICommand
    {
        [Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            SourceDataObject source = null;
            // The search runs under a read lock, and RemoveOutputs is called after the lock is
            // released.
            using (context.ContainerReadLock(Container))
            {
                foreach(var reference in context.Project.GetAllDataReferences(Container))
                {
                    if(context.Project.Implements<SourceDataObject>(reference))
                    {
                        source = context.Project.Bind<SourceDataObject>(reference);
                        // Only the first match is used, so any further source objects in the
                        // container are left as they are.
                        break;
                    }
                }
            }
            if(source != null)
                source.RemoveOutputs(context);
        }
    }
}
