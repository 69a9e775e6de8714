/*
 * Creates a Fluent setup container, adds it to the project under Name, builds its SetupData and
 * RunSettings, and hands back the project reference through an optional output.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Data;

namespace Melmedex.Fluent.Commands
{
    /// <summary>Creates a Fluent setup cell: its container and its SetupData.</summary>
    [Command("CreateSetup", Namespace = "Fluent")]
    public class CreateSetupCommand : ICommand
    {
        [Parameter]
        public string Name;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            DataObjectContainer container = new DataObjectContainer(Addin.SetupContainerType);
            DataContainerReference reference = context.Project.AddContainer(container, Name, "Fluent setup");
            // Neither instance is assigned here; each constructor receives only the container.
            new SetupData(container);
            new RunSettings(container);
            // CreatedContainer is optional, so the caller may leave it unset.
            Output.SetIfNotNull(CreatedContainer, reference);
        }
    }
}
