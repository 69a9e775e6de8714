// Missing from the first commit (the EngineeringData command assembly): the creating command of the Engineering Data
// cell (Xml/EngineeringDataTemplates.xml), whose container the GUI add-in (031) edits.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Creates the container of an Engineering Data cell: an empty Engineering Data container of the project,
    /// with the EngineeringData entity that hands its materials on.</summary>
    [Command("CreateEngineeringDataContainer")]
    public class CreateEngineeringDataContainer : ICommand
    {
        [Parameter] public string Name;
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            var container = new EDContainer(EDContainerInfo.ProjectContainerType) { DisplayName = Name, Populated = true };
            Output.SetIfNotNull(CreatedContainer, context.Project.AddContainer(container, Name, "EngineeringData"));
            new EngineeringDataTransfer(container);
        }
    }
}
