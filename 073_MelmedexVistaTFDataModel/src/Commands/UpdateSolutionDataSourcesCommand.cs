namespace Melmedex.VistaTF.DataModel.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.ProjectSchematic;
    using Melmedex.VistaTF.DataModel.Data;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Utilities;
    using Melmedex.CFX.Foundation.Commands;

    /// <summary>
    /// This command class Updates the setup cell.  It just makes sure that all
    /// necessary objects exist.
    /// </summary>
    [Command("UpdateSolutionDataSources", Namespace = "Turbo", Exposure = ExposureLevel.Supported)]
    public class UpdateSolutionDataSourcesCommand : ICommand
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
        /// Command execution
        /// </summary>
        public void Execute(IFullContext context)
        {
            // Update any referenced containers.  ie, SetupCell.
            UpdateDataSourcesCommand.InvokeAndWait(context, Container, SourceContainers);

            // Get the container
            DataObjectContainer dataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, DataModelAddin.ContainerKey);

            // Get the solution object
            Solution solution = ListOperations.TryFirst<Solution>(dataObjectContainer.GetDataObjectsByType<Solution>());
            // Returns without error when the container holds no Solution, so a cell without one
            // updates as a no-op.
            if (solution == null)
            {
                return;
            }

            // The upstream setup link is refreshed before the upstream solution link; both run
            // after the source containers were updated above.
            solution.FindUpstreamSetup(context);
            solution.FindUpstreamSolution(context);
        }
    }
}
