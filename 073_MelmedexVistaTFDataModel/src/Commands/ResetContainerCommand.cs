/*
 * Resets one container's source data in four steps. Under a read lock it finds the first data
 * reference implementing SourceDataObject. Outside any lock it removes that object's outputs and
 * resets its data. Under a write lock it restores each non-output property to its spec default,
 * and finally it signals that the reset has finished. If no reference implements SourceDataObject,
 * nothing happens.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.Generic;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core;
using System.Reflection;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.VistaTF.DataModel.Commands
{
    /// <summary>
    /// This command resets the local data for the selected container to its initial
    /// state and removes all associated data files.
    /// </summary>
    [Command(
        Exposure = Core.DataSpecs.ExposureLevel.Invisible,
        Namespace = "VistaTF")]
    public class ResetContainerCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            SourceDataObject data = null;

            // The read lock covers only the search and binding, and it is released before
            // RemoveOutputs and ResetData run.
            using(context.ContainerReadLock(Container))
            {
                IEnumerable<DataReference> allDataReferences = context.Project.GetAllDataReferences(Container);
                foreach (var dataReference in allDataReferences)
                {
                    if (context.Project.Implements<SourceDataObject>(dataReference))
                    {
                        data = context.Project.Bind<SourceDataObject>(dataReference);
                        break;
                    }
                }
            }

            if (data != null)
            {
                data.RemoveOutputs(context);
                data.ResetData(context);

                using (context.ContainerWriteLock(Container))
                {
                    var propertySpec = (DataEntitySpec)data.TypeSpec;
                    var members = ((StructSpec)propertySpec).GetMembers();
                    foreach (var key in members)
                    {
                        // Output members are skipped, so only non-output properties go back to
                        // their spec defaults.
                        if (key.Value.Usage != SpecUsage.Output)
                        {
                            data.SetProperty(key.Key, key.Value.Default);
                        }
                    }
                }
                // This runs after the write lock is released, once every non-output default has
                // been set.
                data.ResetFinished(context);
            }
        }
    }
}
