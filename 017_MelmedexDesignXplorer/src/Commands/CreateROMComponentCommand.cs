using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Utilities;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Create a container with a DXMetaModelDataObject
    /// This command is called when a DX system is added to the Schematic
    /// </summary>
    [Command("CreateROMComponent", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Up)]
    public class CreateROMComponentCommand : ICommand
    {

        [Parameter]
        public string Name;

        [Parameter(IsOptional = true)]
        public DataReference System;

        [Parameter]
        public Output<DataContainerReference> CreatedContainer;


        // The command implementation.
        public void Execute(IFullContext context)
        {

            TraceWriter.WriteLine("***** " + ToString() + " " + Name);

            // The container is always created with the ReducedOrderModel type, whatever system is
            // passed.
            var container = Addin.CreateDXDataContainer("Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel");

            // Name becomes the container's name in the project; System is not read by this
            // command.
            var containerRef = context.Project.AddContainer(container, Name, "DesignXplorer_MagicKey");

            // The output is set only if the caller asked for it.
            Output.SetIfNotNull(CreatedContainer, containerRef);
        }
    }
}
