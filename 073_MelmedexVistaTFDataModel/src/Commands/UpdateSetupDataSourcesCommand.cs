namespace Melmedex.VistaTF.DataModel.Commands
{
    using System;
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.ProjectSchematic;
    using Melmedex.VistaTF.DataModel.Data;
    using Melmedex.CFX.Foundation.Commands;

    /// <summary>
    /// This command class Updates the setup cell.  It just makes sure that all
    /// necessary objects exist.
    /// </summary>
    [Command("UpdateSetupDataSources", Namespace = "Turbo", Exposure = ExposureLevel.Supported)]
    public class UpdateSetupDataSourcesCommand : ICommand
    {
        /// <summary>
        /// Container representing the cell to be updated.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        
        /// <summary>
        /// Dictionary containing references to the source containers
        /// </summary>
        [Parameter]
        public SourceContainerDictionary SourceContainers;

        /// <summary>
        /// Refreshes upstream containers first, then marks the setup Undefined when it has no
        /// geometry connections and no import file, and PendingUpdate otherwise.
        /// </summary>
        public void Execute(IFullContext context)
        {
            
            // Update any referenced containers (ie GeometrySource)
            UpdateDataSourcesCommand.InvokeAndWait(context, Container, SourceContainers);

            // Get the setup object
            Setup setup = null;
            
            // Get the container
            DataObjectContainer dataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, DataModelAddin.ContainerKey);

            // Only the first Setup found is used; any later ones are ignored.
            foreach (Setup o in dataObjectContainer.GetDataObjectsByType<Setup>())
            {
                setup = o;
                break;
            }

            // will be null if just grid data exists.
            if (setup == null) return;

            // Upstream links are resolved before the properties are read, so the state decision
            // below sees the current connections.
            setup.FindUpstreamGeometry(context);
            setup.FindUpstreamConditions(context);

            DataReference setupDR = setup.GetDataReference();

            // Both values are copied out under the read lock so the write lock below is taken
            // separately and never nested inside it.
            Dictionary<DataReference, Guid> dcs;
            DataReference importFilename;

            // do this in a scope to minimize locking time.
            using (context.ContainerReadLock(Container))
            {
                dcs = (Dictionary<DataReference, Guid>)context.Project.GetProperty(setupDR, "GeometryDataConnections");
                importFilename = (DataReference)context.Project.GetProperty(setupDR, "ImportFilename");
            }

            // An empty connection dictionary with no import file means nothing defines the
            // geometry. A null dictionary would throw here.
            if (dcs.Count == 0 && importFilename == null)
            {
                // set to 'undefined'    <-- no geometry selected and no file imported
                using (context.ContainerWriteLock(Container))
                {
                    context.Project.SetProperty(setupDR, "State", State.Undefined);
                    // Only the Undefined branch signals a refresh of the container.
                    dataObjectContainer.SignalRefreshed();
                }
            }
            else
            {
                // make sure state is PendingUpdate.  Problems lingering from undefined state.
                using (context.ContainerWriteLock(Container))
                {
                    // This is written every time, even when the state is already PendingUpdate, so
                    // a cell left Undefined by an earlier pass is reset.
                    context.Project.SetProperty(setupDR, "State", State.PendingUpdate);
                }
            }
        }
    }
}
