using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    /// <summary>
    /// The data source list changed command of the workflow components (SchematicManager
    /// registers it with each task template): the component's sources changed, so its data is
    /// no longer up to date with them. The workflows' SourcesChanged callbacks run around it
    /// (WorkbenchActionObserver).
    /// </summary>
    [Command("DataSourcesChanged", Namespace = "ACT", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class DataSourcesChangedCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true)]
        public object SourceContainers;

        public void Execute(IFullContext context)
        {
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalModified(Container);
            }
        }
    }
}
