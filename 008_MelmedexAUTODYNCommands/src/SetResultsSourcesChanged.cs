using Melmedex.AUTODYN.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;

namespace Melmedex.AUTODYN.Commands
{
    /// <summary>
    /// Informs the analysis component that changes have been made to an upstream conponent.
    /// </summary>
    [Command("SetAnalysisSourcesChanged",Namespace="Autodyn", DeprecatedAlias = "SetResultsSourcesChanged")]
    public class SetResultsSourcesChanged: ICommand
    {
        /// <summary>
        /// The Workbench reference to the component to inform.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// A list of the upstream containers that have changed.
        /// </summary>
        [Parameter]
        public SourceContainerDictionary SourceContainers;

        /// <summary>
        /// Method invoked to run the command.
        /// </summary>
        /// <param name="context">The handle to the execution context.</param>
        public void Execute(IFullContext context)
        {
        }
    }
}
